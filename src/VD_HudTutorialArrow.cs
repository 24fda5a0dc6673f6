using UnityEngine;

/// <summary>
/// HUD arrows that point at a tutorial focus point: each child is an arrow, drawn pointing along its own rotation;
/// the one named when the focus point is set is shown, placed that distance back from the point.
/// </summary>
public class VD_HudTutorialArrow : VD_HudFocusPoint {

	private Transform arrow;
	private float distance;

	/// <summary>
	/// The rotation (degrees) turns the arrows about the point and the scale multiplies their authored size.
	/// </summary>
	public void SetFocusPoint (Vector2 focusPosition, float zOffset, HudAlignment alignment, float rotation, float distance, float scale, string enabledArrow) {
		arrow = transform.FindChild(enabledArrow);
		this.distance = distance;
		transform.rotation = hudManager.GetHudCamera().transform.rotation * Quaternion.Euler(0, 0, rotation);
		transform.localScale = initialScale * scale;
		SetFocusPoint(focusPosition, zOffset);
	}

	public override void UpdateFocusPosition (Vector2 focusPosition) {
		base.UpdateFocusPosition(focusPosition);
		// An arrow is drawn pointing down (then turned by its rotation): it sits back from the point, against its way.
		if (arrow != null) arrow.position = transform.position + arrow.rotation * Vector3.up * distance;
	}

	public override void Show () {
		foreach (Transform child in transform) child.renderer.enabled = child == arrow;
	}

	public override void ForceHide () {
		foreach (Transform child in transform) child.renderer.enabled = false;
	}
}
