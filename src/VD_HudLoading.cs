using UnityEngine;

/// <summary>
/// The full-screen black or white overlay that fades in before a level load or reset and fades out after it, with
/// the loading icons while a level loads.
/// </summary>
public class VD_HudLoading : VD_HudElement {

	public float fadeTime = 0.5f;

	private float alpha;
	private float targetAlpha;
	private int framesToSkip;
	private bool showLoadingIcons;
	private VD_HudElement loadingBall;
	private VD_HudElement loadingStars;

	public override void Initialize() {
		base.Initialize();

		loadingBall = hudManager.GetHudElement("HudLoadingBall");
		loadingStars = hudManager.GetHudElement("HudLoadingStars");
	}

	/// <summary>
	/// Covers the screen, fading in unless fade is false.
	/// </summary>
	public void Show(bool fade, bool showLoadingIcons) {
		targetAlpha = 1;
		if (!fade)
			alpha = 1;
		this.showLoadingIcons = showLoadingIcons;
		ApplyAlpha();
	}

	public override void Show() {
		Show(true, false);
	}

	public override void Hide() {
		targetAlpha = 0;
		showLoadingIcons = false;
	}

	public override void ForceHide() {
		alpha = 0;
		targetAlpha = 0;
		showLoadingIcons = false;
		ApplyAlpha();
	}

	public void ForceShow() {
		alpha = 1;
		targetAlpha = 1;
		ApplyAlpha();
	}

	/// <summary>
	/// Holds the fade for a few frames, so the long frames of a load don't eat it.
	/// </summary>
	public void SkipFrames(int frames) {
		framesToSkip = frames;
	}

	public bool IsOpaque() {
		return alpha >= 1;
	}

	public bool IsClear() {
		return alpha <= 0;
	}

	public bool IsActive() {
		return alpha > 0;
	}

	public void SetColor(LoadingColor color) {
		Color newColor = color == LoadingColor.White ? Color.white : Color.black;
		newColor.a = alpha;
		renderer.material.color = newColor;
	}

	public override void Update() {
		base.Update();

		if (framesToSkip > 0) {
			framesToSkip--;
		}
		else if (alpha != targetAlpha) {
			alpha = Mathf.MoveTowards(alpha, targetAlpha, Time.deltaTime / fadeTime);
			ApplyAlpha();
		}

		ShowLoadingIcon(loadingBall);
		ShowLoadingIcon(loadingStars);
	}

	private void ShowLoadingIcon(VD_HudElement icon) {
		if (icon == null)
			return;

		if (showLoadingIcons && IsActive())
			icon.Show();
		else
			icon.ForceHide();
	}

	private void ApplyAlpha() {
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
		renderer.enabled = alpha > 0;
	}
}
