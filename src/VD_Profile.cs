/*
 * Holds one save slot: public fields for settings, scores and trophies, and private lists of
 * events, unlocks, unviewed items and cleared challenge-mode levels, all kept as sets. Initialize
 * must run first, since it creates the lists every other method uses, and Reset empties progress.
 * Every Set method goes through Add, which refuses duplicates, so each Remove drops the only copy
 * and each count equals the number of distinct entries.
 */
using System.Collections.Generic;

/// <summary>
/// One save slot: the player's progress, events and settings. The Set/Remove methods return true
/// only when they change something, so the profile manager saves only then.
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
	/// <summary>
	/// Reset sets isEmpty true and isCorrupted false; nothing in this class sets isEmpty back to
	/// false.
	/// </summary>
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

	private List<GameEvent> gameEvents;
	private List<UnlockedMinigames> unlockedMinigames;
	private List<UnlockedArtGallery> unlockedArtGallery;
	private List<ExtrasUnviewedMinigameEvents> unviewedMinigames;
	private List<ExtrasUnviewedArtGalleryEvents> unviewedArtGallery;
	private List<SettingsUnviewedElements> unviewedSettings;
	private List<int> clearedLevelsInChallengeMode;

	// A new slot is empty until a profile is created or loaded in it.
	public void Initialize () {
		gameEvents = new List<GameEvent>();
		unlockedMinigames = new List<UnlockedMinigames>();
		unlockedArtGallery = new List<UnlockedArtGallery>();
		unviewedMinigames = new List<ExtrasUnviewedMinigameEvents>();
		unviewedArtGallery = new List<ExtrasUnviewedArtGalleryEvents>();
		unviewedSettings = new List<SettingsUnviewedElements>();
		clearedLevelsInChallengeMode = new List<int>();
		// Black is the starting brush colour, and a fresh slot keeps no internet-language event.
		Reset(TerrainColor.Black, false);
	}

	// Clears the slot back to empty. A player who already tried the internet language in another
	// slot does not get its "new content" badge again.
	public void Reset (TerrainColor defaultBrushColor, bool hasSeenInternetLanguage) {
		// Only progress is cleared: the volume, resolution, quality, vsync, controls, mouse,
		// language and postprocessing fields keep their values across a Reset.
		gameEvents.Clear();
		unlockedMinigames.Clear();
		unlockedArtGallery.Clear();
		unviewedMinigames.Clear();
		unviewedArtGallery.Clear();
		unviewedSettings.Clear();
		clearedLevelsInChallengeMode.Clear();
		// Added after the lists are cleared, so TriedInternetLanguage is then the slot's only
		// event.
		if (hasSeenInternetLanguage) {
			gameEvents.Add(GameEvent.TriedInternetLanguage);
		}
		isEmpty = true;
		isCorrupted = false;
		// A cleared slot has an empty name, not null.
		name = string.Empty;
		level = 0;
		lastLevelPlayed = 0;
		timePlayed = 0;
		challengeModeActivated = false;
		newSongs = false;
		selectedBrushManagerColor = defaultBrushColor;
		CrawlaggarPoints = VaccumorePoints = ShyphonithPoints = KlimethPoints = CustodissPoints = 0;
		CrawlaggarTrophy = VaccumoreTrophy = ShyphonithTrophy = KlimethTrophy = CustodissTrophy = string.Empty;
	}

	/// <summary>
	/// A linear Contains check: a duplicate leaves the list as it is and returns false, so calling
	/// SetGameEventHappened(StartedGame) twice returns true, then false.
	/// </summary>
	private static bool Add<T> (List<T> list, T item) {
		if (list.Contains(item)) {
			return false;
		}
		list.Add(item);
		return true;
	}

	public bool EventHappened (GameEvent gameEvent) {
		return gameEvents.Contains(gameEvent);
	}

	public bool SetGameEventHappened (GameEvent gameEvent) {
		return Add(gameEvents, gameEvent);
	}

	/// <summary>
	/// False when the event was not there, so nothing changed.
	/// </summary>
	public bool RemoveEventHappened (GameEvent gameEvent) {
		return gameEvents.Remove(gameEvent);
	}

	public bool UnlockedMinigameHappened (UnlockedMinigames minigame) {
		return unlockedMinigames.Contains(minigame);
	}

	public bool SetUnlockedMinigameHappened (UnlockedMinigames minigame) {
		return Add(unlockedMinigames, minigame);
	}

	public bool RemoveUnlockedMinigameHappened (UnlockedMinigames minigame) {
		return unlockedMinigames.Remove(minigame);
	}

	public int GetUnlockedMinigameCount () {
		return unlockedMinigames.Count;
	}

	public bool UnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		return unlockedArtGallery.Contains(artGallery);
	}

	public bool SetUnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		return Add(unlockedArtGallery, artGallery);
	}

	public bool RemoveUnlockedArtGalleryHappened (UnlockedArtGallery artGallery) {
		return unlockedArtGallery.Remove(artGallery);
	}

	public int GetUnlockedArtGalleryCount () {
		return unlockedArtGallery.Count;
	}

	public bool UnviewedMinigameHappened (ExtrasUnviewedMinigameEvents minigame) {
		return unviewedMinigames.Contains(minigame);
	}

	public bool SetUnviewedMinigame (ExtrasUnviewedMinigameEvents minigame) {
		return Add(unviewedMinigames, minigame);
	}

	public bool RemoveUnviewedMinigame (ExtrasUnviewedMinigameEvents minigame) {
		return unviewedMinigames.Remove(minigame);
	}

	public int GetUnviewedMinigameCount () {
		return unviewedMinigames.Count;
	}

	public bool UnviewedArtGalleryHappened (ExtrasUnviewedArtGalleryEvents artGallery) {
		return unviewedArtGallery.Contains(artGallery);
	}

	public bool SetUnviewedArtGallery (ExtrasUnviewedArtGalleryEvents artGallery) {
		return Add(unviewedArtGallery, artGallery);
	}

	public bool RemoveUnviewedArtGallery (ExtrasUnviewedArtGalleryEvents artGallery) {
		return unviewedArtGallery.Remove(artGallery);
	}

	public int GetUnviewedArtGalleryCount () {
		return unviewedArtGallery.Count;
	}

	public bool UnviewedSettingsHappened (SettingsUnviewedElements element) {
		return unviewedSettings.Contains(element);
	}

	public bool SetUnviewedSettings (SettingsUnviewedElements element) {
		return Add(unviewedSettings, element);
	}

	public bool RemoveUnviewedSettings (SettingsUnviewedElements element) {
		return unviewedSettings.Remove(element);
	}

	public int GetUnviewedSettingsCount () {
		return unviewedSettings.Count;
	}

	public bool HasClearedLevelInChallengeMode (int levelNumber) {
		return clearedLevelsInChallengeMode.Contains(levelNumber);
	}

	/// <summary>
	/// Any int is accepted as a level number, and only Reset removes entries from this list.
	/// </summary>
	public bool SetClearedLevelInChallengeMode (int levelNumber) {
		return Add(clearedLevelsInChallengeMode, levelNumber);
	}
}
