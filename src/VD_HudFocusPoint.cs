using UnityEngine;

/// <summary>
/// A tutorial overlay on the HUD that sits on a focus point: a normalized position (0..1 of the game area) measured
/// from a corner of the screen or from its centre. It is never pressed: presses go to what it points at.
/// </summary>
public class VD_HudFocusPoint : VD_HudElement {

	private HudAlignment alignment;
	private float zOffset;
	private float authoredZ;

	public override void Initialize () {
		isTouchable = false;
		authoredZ = transform.position.z;
		base.Initialize();
	}

	protected void SetFocusPoint (Vector2 focusPosition, float zOffset, HudAlignment alignment) {
		this.alignment = alignment;
		this.zOffset = zOffset;
		UpdateFocusPosition(focusPosition);
	}

	public virtual void UpdateFocusPosition (Vector2 focusPosition) {
		if (alignment == HudAlignment.Center) focusPosition += new Vector2(0.5f, 0.5f);
		if (alignment == HudAlignment.BottomRight || alignment == HudAlignment.TopRight) focusPosition.x = 1 - focusPosition.x;
		if (alignment == HudAlignment.TopLeft || alignment == HudAlignment.TopRight) focusPosition.y = 1 - focusPosition.y;

		Vector3 hudCamera = hudManager.GetHudCamera().transform.position;
		Vector2 gameSize = VD_ConfigurationManager.GetInstance().GetGameSize();
		transform.position = new Vector3(hudCamera.x + (focusPosition.x - 0.5f) * gameSize.x, hudCamera.y + (focusPosition.y - 0.5f) * gameSize.y, authoredZ + zOffset);
	}
}
