using UnityEngine;

/// <summary>
/// HUD button with a text label.
/// </summary>
public class VD_HudButtonWithText : VD_HudButton {

	protected Color textColor;
	protected TextMesh textMesh;

	public void SetText (string text) {
		throw new System.NotImplementedException();
	}
}
