using UnityEngine;

/// <summary>
/// HUD overlay that darkens the screen around a focus point.
/// </summary>
public class VD_HudFocusPointDarkness : VD_HudElement {

	public void SetFocusPoint (DarknessType darknessType, Vector2 focusPosition, float zOffset, HudAlignment alignment, float speed, bool show, Vector3 initialScale, Vector3 finalScale, float alpha, bool forceToFinalScale) {
		throw new System.NotImplementedException();
	}

	public void UpdateFocusPosition (Vector2 focusPosition) {
		throw new System.NotImplementedException();
	}
}
