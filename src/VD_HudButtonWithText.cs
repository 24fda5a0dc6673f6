using UnityEngine;

/// <summary>
/// Button with a label on its "AssociatedText" child.
/// </summary>
public class VD_HudButtonWithText : VD_HudButton {

	protected Color textColor;
	protected TextMesh textMesh;

	public override void Initialize() {
		textMesh = transform.FindChild("AssociatedText").GetComponent<TextMesh>();
		textColor = textMesh.renderer.material.color;

		base.Initialize();
	}

	public void SetText(string text) {
		textMesh.text = text;
	}

	public override void Show() {
		base.Show();
		textMesh.renderer.enabled = true;
	}

	public override void ForceHide() {
		base.ForceHide();
		textMesh.renderer.enabled = false;
	}
}
