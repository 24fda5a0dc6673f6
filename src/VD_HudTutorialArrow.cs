using UnityEngine;

/// <summary>
/// HUD arrow that points at a tutorial focus point.
/// </summary>
public class VD_HudTutorialArrow : VD_HudElement {

	public void SetFocusPoint (Vector2 focusPosition, float zOffset, HudAlignment alignment, float rotation, float distance, float scale, string arrowName) {
		throw new System.NotImplementedException();
	}

	public void UpdateFocusPosition (Vector2 focusPosition) {
		throw new System.NotImplementedException();
	}
}
