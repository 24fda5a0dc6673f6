using UnityEngine;

/// <summary>
/// A tutorial overlay on the HUD that sits on a focus point: a normalized position (0..1 of the game area from the
/// bottom-left corner, the only alignment the tutorial uses). It is never pressed: presses go to what it points at.
/// </summary>
public class VD_HudFocusPoint : VD_HudElement {

	private float zOffset;
	private float authoredZ;

	public override void Initialize () {
		isTouchable = false;
		authoredZ = transform.position.z;
		base.Initialize();
	}

	protected void SetFocusPoint (Vector2 focusPosition, float zOffset) {
		this.zOffset = zOffset;
		UpdateFocusPosition(focusPosition);
	}

	public virtual void UpdateFocusPosition (Vector2 focusPosition) {
		Vector3 hudCameraPosition = hudManager.GetHudCamera().transform.position;
		Vector2 gameSize = VD_ConfigurationManager.GetInstance().GetGameSize();
		transform.position = new Vector3(hudCameraPosition.x + (focusPosition.x - 0.5f) * gameSize.x, hudCameraPosition.y + (focusPosition.y - 0.5f) * gameSize.y, authoredZ + zOffset);
	}
}
