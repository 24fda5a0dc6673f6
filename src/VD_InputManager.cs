using UnityEngine;

/// <summary>
/// Reads the mouse and keyboard and says whether the player may control the game.
/// </summary>
public class VD_InputManager : VD_Manager {

	public bool CanControl () {
		throw new System.NotImplementedException();
	}

	public void DisableControl () {
		throw new System.NotImplementedException();
	}

	public void EnableControl () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetLastWorldMousePosition () {
		throw new System.NotImplementedException();
	}

	public float GetMouseSpeed () {
		throw new System.NotImplementedException();
	}

	public Vector3 GetWorldMousePosition () {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void ResetMousePosition () {
		throw new System.NotImplementedException();
	}

	public void SetCanControlMouseLeft (bool canControl) {
		throw new System.NotImplementedException();
	}

	public void SetCanControlMouseRight (bool canControl) {
		throw new System.NotImplementedException();
	}

	public void SetMouseSpeed (float mouseSpeed) {
		throw new System.NotImplementedException();
	}

	public void UpdateInput () {
		throw new System.NotImplementedException();
	}
}
