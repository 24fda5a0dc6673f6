using UnityEngine;

/// <summary>
/// Checkpoint that saves the state and respawns Born.
/// </summary>
public class VD_LogicCheckPoint : VD_Logic {

	public bool startingCheckPoint;

	public bool CanPaintQuadWhenRemovingAllPaintings (VD_Quad paintQuad) {
		throw new System.NotImplementedException();
	}

	public CameraMode GetCameraModeWhenSaved () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetRespawnPosition () {
		throw new System.NotImplementedException();
	}

	public void RespawnBorn () {
		throw new System.NotImplementedException();
	}

	public void SetBornTypeWhenSaved (BornType bornType) {
		throw new System.NotImplementedException();
	}

	public void SetCameraModeWhenSaved (CameraMode cameraMode) {
		throw new System.NotImplementedException();
	}
}
