using UnityEngine;

/// <summary>
/// HUD element drawn with a mesh. Its authored (local) position is normalized: a fraction of the game size from the
/// centre of the HUD camera's view; it is placed in front of the HUD camera from that position.
/// </summary>
public class VD_HudElementTextured : VD_HudElement {

	private Vector3 initialPosition;

	public override void Initialize() {
		initialPosition = transform.localPosition;
		base.Initialize();
		RecalculateTransforms();
	}

	protected Vector2 CalculateMeshDimensions() {
		return new Vector2(renderer.bounds.size.x, renderer.bounds.size.y);
	}

	public Vector3 GetInitialPosition() {
		return initialPosition;
	}

	public Vector3 GetInitialScale() {
		return initialScale;
	}

	/// <summary>
	/// Takes the current (normalized) position and scale as the ones to place the element from.
	/// </summary>
	public void RecalculateInitialTransform() {
		initialPosition = transform.localPosition;
		initialScale = transform.localScale;
	}

	public void RecalculateTransforms() {
		Vector3 hudCameraPosition = hudManager.GetHudCamera().transform.position;
		Vector2 gameSize = VD_ConfigurationManager.GetInstance().GetGameSize();

		transform.position = new Vector3(hudCameraPosition.x + initialPosition.x * gameSize.x, hudCameraPosition.y + initialPosition.y * gameSize.y, initialPosition.z);
		SetRotation();
		RecalculateHudQuad();
	}
}
