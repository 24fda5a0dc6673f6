using UnityEngine;

/// <summary>
/// The challenge-mode button of the level selector; its alpha follows challenge mode in and out, and the menu
/// backgrounds fade with it.
/// </summary>
public class VD_HudButtonChallengeMode : VD_HudButton {

	public float fadeSpeed = 1;

	private VD_GameWorldManager gameWorldManager;
	private float challengeModeAlpha;

	public override void Initialize() {
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		base.Initialize();
	}

	public float GetCurrentChallengeModeAlpha() {
		return challengeModeAlpha;
	}

	public override void Update() {
		base.Update();

		if (isInitialized)
			challengeModeAlpha = Mathf.MoveTowards(challengeModeAlpha, gameWorldManager.IsChallengeModeActivated() ? 1 : 0, fadeSpeed * Time.deltaTime);
	}
}
