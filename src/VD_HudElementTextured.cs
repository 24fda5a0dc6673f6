using UnityEngine;

/// <summary>
/// HUD element drawn with a textured mesh.
/// </summary>
public class VD_HudElementTextured : VD_HudElement {

	protected Vector2 CalculateMeshDimensions () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetInitialPosition () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetInitialScale () {
		throw new System.NotImplementedException();
	}

	public void RecalculateInitialTransform () {
		throw new System.NotImplementedException();
	}

	public void RecalculateTransforms () {
		throw new System.NotImplementedException();
	}
}
