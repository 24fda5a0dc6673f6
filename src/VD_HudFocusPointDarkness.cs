using UnityEngine;

/// <summary>
/// HUD overlay that darkens the screen around a lit hole on the focus point. Showing, it fades in to its alpha while
/// the hole closes from the large scale to the small one; hiding runs back at the same speed and ends hidden.
/// </summary>
public class VD_HudFocusPointDarkness : VD_HudFocusPoint {

	private float speed;
	private bool scaleTransition;
	private bool instant;
	private Vector3 minScale = Vector3.one;
	private Vector3 maxScale = Vector3.one;
	private float alpha;
	// 0 hidden .. 1 shown, and the way it goes (1 showing, -1 hiding, 0 still).
	private float progress;
	private float direction;

	// The menu manager adds it at boot: it stays hidden until a focus point is shown.
	public override void OnAddedToHudManager () {
		RecalculateHudQuad();
	}

	/// <summary>
	/// FullDarkness, the only kind, covers the whole screen but the hole. Without scaleTransition the hole keeps the
	/// small scale and only the alpha fades; instant shows and hides it without fading.
	/// </summary>
	public void SetFocusPoint (DarknessType darknessType, Vector2 focusPosition, float zOffset, HudAlignment alignment, float speed, bool scaleTransition, Vector3 minScale, Vector3 maxScale, float alpha, bool instant) {
		this.speed = speed;
		this.scaleTransition = scaleTransition;
		this.minScale = minScale;
		this.maxScale = maxScale;
		this.alpha = alpha;
		this.instant = instant;
		SetFocusPoint(focusPosition, zOffset);
		ApplyProgress();
	}

	public override void Show () {
		base.Show();
		direction = 1;
		if (instant) progress = 1;
		ApplyProgress();
	}

	public override void Hide () {
		direction = -1;
		if (instant) ForceHide();
	}

	public override void ForceHide () {
		base.ForceHide();
		progress = 0;
		direction = 0;
	}

	public override void ApplyHudElementEffects () {
		if (direction == 0) return;

		progress = Mathf.Clamp01(progress + direction * speed * Time.deltaTime);
		ApplyProgress();
		if (progress == 0) ForceHide();
		else if (progress == 1) direction = 0;
	}

	private void ApplyProgress () {
		transform.localScale = scaleTransition ? Vector3.Lerp(maxScale, minScale, progress) : minScale;
		Color color = renderer.material.color;
		color.a = alpha * progress;
		renderer.material.color = color;
	}
}
