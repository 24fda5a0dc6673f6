/// <summary>
/// One-off progress and story events stored in the player's profile.
/// </summary>
public enum GameEvent {
	StartedGame,
	AutoActivateChallengeModeAnimationDone,
	AutoActivateInternetLanguageDone,
	ClearedAllLevelsInChallengeModeExceptLast,
	ClearedLevelWithBabyBornTransform,
	ClearedLevelWithBlueTutorial,
	ClearedLevelWithBrownTutorial,
	ClearedLevelWithEraserTutorial,
	ClearedLevelWithGreenTutorial,
	ClearedLevelWithRedTutorial,
	ClearedLevelWithYellowTutorial,
	GameCleared,
	GameClearedInChallengeMode,
	/// <summary>
	/// ProfileHud.Describe turns these six names into colour words by dropping their first three
	/// letters and the word Color, so renaming them changes that print.
	/// </summary>
	GetBlueColor,
	GetBrownColor,
	GetEraserColor,
	GetGreenColor,
	GetRedColor,
	GetYellowColor,
	HasDoneEraserTutorial,
	HasDoneUnlockedChallengeModeCutScene,
	HasDoneUnlockedInternetLanguageCutScene,
	HasShownUnlockedChallengeModeLabel,
	HasShownUnlockedInternetLanguageLabel,
	/// <summary>
	/// VD_Profile.Reset adds this event back when the player has already seen the internet
	/// language.
	/// </summary>
	TriedInternetLanguage,
	UnlockedChallengeMode,
	UnlockedInternetLanguage,
	UnlockedNewBackground
}
