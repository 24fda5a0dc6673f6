using UnityEngine;

/// <summary>
/// Asks the player once to rate the game: the rate button comes up on the main menu after enough play time.
/// </summary>
public class RateApp {

	private const float TimePlayedBeforeAsking = 600;

	private VD_GameWorldManager gameWorldManager;
	private VD_ProfileManager profileManager;

	public void Initialize(VD_GameWorldManager gameWorldManager, VD_ProfileManager profileManager) {
		this.gameWorldManager = gameWorldManager;
		this.profileManager = profileManager;
	}

	public void RateAppPetition() {
		if (gameWorldManager.GetHasPromptedRateApplication() || profileManager.SelectedProfileIsEmptyOrCorrupted() || gameWorldManager.GetTimePlayed() < TimePlayedBeforeAsking)
			return;

		gameWorldManager.SetHasPromptedRateApplication(true);
		(Object.FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager).AddHudElement("RateApplicationButton");
	}
}
