using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the level's screens and which one the camera is on.
/// </summary>
public class VD_ScreenManager : VD_Manager {

	public List<VD_Screen> levelScreens;
	public bool usingBlackBorders;
	public bool usingBlackBordersDefault;

	public VD_Screen CalculateScreenByPosition (Vector3 position, bool setAsCurrent) {
		throw new System.NotImplementedException();
	}

	public int GetCurrentScreenNumber () {
		throw new System.NotImplementedException();
	}

	public VD_Screen GetScreen (int screenNumber) {
		throw new System.NotImplementedException();
	}

	public void InitializeLevelScreens () {
		throw new System.NotImplementedException();
	}

	public void ResetCameraPosition () {
		throw new System.NotImplementedException();
	}

	public void ReturnToLastCheckPoint (CameraMode cameraMode) {
		throw new System.NotImplementedException();
	}
}
