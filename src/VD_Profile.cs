/// <summary>
/// One save slot: the player's progress, events and settings.
/// </summary>
public class VD_Profile {

	public bool autoquality;
	public bool challengeModeActivated;
	public int CrawlaggarPoints;
	public string CrawlaggarTrophy;
	public int CustodissPoints;
	public string CustodissTrophy;
	public float fxVolume;
	public bool hdtextures;
	public HudMode hudMode;
	public bool isCorrupted;
	public bool isEmpty;
	public int KlimethPoints;
	public string KlimethTrophy;
	public int lastLevelPlayed;
	public int level;
	public bool lFullscreen;
	public int lHeight;
	public int lWidth;
	public float mouseSensibility;
	public string name;
	public bool newSongs;
	public bool postprocessing;
	public TerrainColor selectedBrushManagerColor;
	public Language selectedLanguage;
	public int ShyphonithPoints;
	public string ShyphonithTrophy;
	public float songVolume;
	public float timePlayed;
	public int VaccumorePoints;
	public string VaccumoreTrophy;
	public float voiceVolume;
	public bool vsync;

	public bool EventHappened (GameEvent gameEvent) {
		throw new System.NotImplementedException();
	}

	public int GetUnlockedArtGalleryCount () {
		throw new System.NotImplementedException();
	}

	public int GetUnlockedMinigameCount () {
		throw new System.NotImplementedException();
	}

	public int GetUnviewedArtGalleryCount () {
		throw new System.NotImplementedException();
	}

	public int GetUnviewedMinigameCount () {
		throw new System.NotImplementedException();
	}

	public int GetUnviewedSettingsCount () {
		throw new System.NotImplementedException();
	}

	public bool HasClearedLevelInChallengeMode (int levelNumber) {
		throw new System.NotImplementedException();
	}

	public void Initialize () {
		throw new System.NotImplementedException();
	}

	public bool RemoveEventHappened (GameEvent gameEvent) {
		throw new System.NotImplementedException();
	}

	public bool RemoveUnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		throw new System.NotImplementedException();
	}

	public bool RemoveUnlockedMinigameHappened (UnlockedMinigames minigame) {
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedArtGallery (ExtrasUnviewedArtGalleryEvents artGallery) {
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedMinigame (ExtrasUnviewedMinigameEvents minigame) {
		throw new System.NotImplementedException();
	}

	public bool RemoveUnviewedSettings (SettingsUnviewedElements element) {
		throw new System.NotImplementedException();
	}

	public void Reset (TerrainColor defaultBrushColor, bool hasSeenInternetLanguage) {
		throw new System.NotImplementedException();
	}

	public bool SetClearedLevelInChallengeMode (int levelNumber) {
		throw new System.NotImplementedException();
	}

	public bool SetGameEventHappened (GameEvent gameEvent) {
		throw new System.NotImplementedException();
	}

	public bool SetUnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		throw new System.NotImplementedException();
	}

	public bool SetUnlockedMinigameHappened (UnlockedMinigames minigame) {
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedArtGallery (ExtrasUnviewedArtGalleryEvents artGallery) {
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedMinigame (ExtrasUnviewedMinigameEvents minigame) {
		throw new System.NotImplementedException();
	}

	public bool SetUnviewedSettings (SettingsUnviewedElements element) {
		throw new System.NotImplementedException();
	}

	public bool UnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		throw new System.NotImplementedException();
	}

	public bool UnlockedMinigameHappened (UnlockedMinigames minigame) {
		throw new System.NotImplementedException();
	}

	public bool UnviewedArtGalleryHappened (ExtrasUnviewedArtGalleryEvents artGallery) {
		throw new System.NotImplementedException();
	}

	public bool UnviewedMinigameHappened (ExtrasUnviewedMinigameEvents minigame) {
		throw new System.NotImplementedException();
	}

	public bool UnviewedSettingsHappened (SettingsUnviewedElements element) {
		throw new System.NotImplementedException();
	}
}
