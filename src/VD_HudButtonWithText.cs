using UnityEngine;

/// <summary>
/// Button with a label on its "AssociatedText" child. A button that also holds a VD_HudText loads the label through
/// it, from the text pack in the selected language; one without keeps what is written on it.
/// </summary>
public class VD_HudButtonWithText : VD_HudButton {

	protected Color textColor;
	protected TextMesh textMesh;

	public override void Initialize() {
		textMesh = transform.FindChild("AssociatedText").GetComponent<TextMesh>();
		textColor = textMesh.renderer.material.color;

		base.Initialize();
	}

	public override void Reset() {
		base.Reset();
		VD_HudText label = GetComponent<VD_HudText>();
		if (label != null)
			label.UpdateText();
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
