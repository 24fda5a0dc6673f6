using UnityEngine;

/// <summary>
/// Button that opens one of the game's web links (full version, Steam Greenlight) on release.
/// </summary>
public class VD_HudButtonWebLink : VD_HudButton {

	public WebLinks link;

	private VD_GameWorldManager gameWorldManager;

	public override void Initialize() {
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		base.Initialize();
	}

	public override void ApplyHudElementEffects() {
		base.ApplyHudElementEffects();

		if (isElementPressUpAndFingerReleased())
			gameWorldManager.OpenURL(link);
	}
}
