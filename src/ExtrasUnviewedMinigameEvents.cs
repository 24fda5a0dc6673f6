/// <summary>
/// Minigames the player has not looked at yet in the Extras menu.
/// </summary>
public enum ExtrasUnviewedMinigameEvents {
	HasViewedMinigame1,
	HasViewedMinigame2,
	HasViewedMinigame3,
	HasViewedMinigame4,
	HasViewedMinigame5
}
