/// <summary>
/// New entries of the settings menu the player has not looked at yet.
/// </summary>
public enum SettingsUnviewedElements {
	HasViewedInternetLanguage,
	HasViewedOldSongs
}
