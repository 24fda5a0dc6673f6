/// <summary>
/// Minigames the player can unlock.
/// </summary>
public enum UnlockedMinigames {
	HasUnlockedMinigame1,
	HasUnlockedMinigame2,
	HasUnlockedMinigame3,
	HasUnlockedMinigame4,
	HasUnlockedMinigame5
}
