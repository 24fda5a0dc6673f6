using UnityEngine;

/// <summary>
/// HUD light spark that highlights a focus point.
/// </summary>
public class VD_HudFocusPointLightSpark : VD_HudElement {

	public void SetFocusPoint (Vector2 focusPosition, float zOffset, HudAlignment alignment, VD_HudLightSparkElementParameters parameters) {
		throw new System.NotImplementedException();
	}

	public void UpdateFocusPosition (Vector2 focusPosition) {
		throw new System.NotImplementedException();
	}
}
