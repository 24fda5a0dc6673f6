using UnityEngine;

/// <summary>
/// Camera that shows the level's screens.
/// </summary>
public class VD_GameCamera : MonoBehaviour {

	public void ChangeCameraMode (CameraMode cameraMode, bool createStuffForCameraMode) {
		throw new System.NotImplementedException();
	}

	public void DestroyVoidObjects () {
		throw new System.NotImplementedException();
	}

	public void ForceCameraPos (Vector3 position) {
		throw new System.NotImplementedException();
	}

	public CameraMode GetCameraMode () {
		throw new System.NotImplementedException();
	}

	public Orientation GetOrientation () {
		throw new System.NotImplementedException();
	}

	public void Initialize () {
		throw new System.NotImplementedException();
	}

	public void Pause () {
		throw new System.NotImplementedException();
	}

	public void SetRTTat1024 () {
		throw new System.NotImplementedException();
	}

	public void SetRTTat2048 () {
		throw new System.NotImplementedException();
	}

	public void Unpause () {
		throw new System.NotImplementedException();
	}

	public void UpdateCamera () {
		throw new System.NotImplementedException();
	}
}
