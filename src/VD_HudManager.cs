using UnityEngine;

/// <summary>
/// Keeps the HUD elements, the focused one and the navigation between them.
/// </summary>
public class VD_HudManager : VD_Manager {

	public Vector2 halfHudSize;
	public float hudZposition;

	public void AddHudElement (string hudElementName) {
		throw new System.NotImplementedException();
	}

	public VD_HudCamera GetHudCamera () {
		throw new System.NotImplementedException();
	}

	public VD_HudElement GetHudElement (string hudElementName) {
		throw new System.NotImplementedException();
	}

	public HudMode GetHudMode () {
		throw new System.NotImplementedException();
	}

	public bool GetKeyboardPressed (bool consume) {
		throw new System.NotImplementedException();
	}

	public THudDirections GetLastDirectionMove () {
		throw new System.NotImplementedException();
	}

	public bool HasHudElement (string hudElementName) {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void InvalidateDeactivateNavigation () {
		throw new System.NotImplementedException();
	}

	public void RemoveHudElement (string hudElementName) {
		throw new System.NotImplementedException();
	}

	public void SetFocus (string hudElementName) {
		throw new System.NotImplementedException();
	}

	public void SetHudMode (HudMode hudMode) {
		throw new System.NotImplementedException();
	}
}
