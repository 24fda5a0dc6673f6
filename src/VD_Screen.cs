using UnityEngine;

/// <summary>
/// One screen of a level, as the camera shows it.
/// </summary>
public class VD_Screen {

	public Vector3 CalculateCamPos () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetCameraCenter () {
		throw new System.NotImplementedException();
	}
}
