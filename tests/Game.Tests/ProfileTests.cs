/*
 * Drives the game through TestGame to check profile handling: the name typed on the first-run
 * keyboard screen, the level and events written to PlayerPrefs, and what a new boot reads back.
 * Most tests start with BootWithProfile, so a profile sits in slot 0. They then call
 * VD_ProfileManager directly or replay keys and frames, and check the result through the profile
 * and world managers and the text meshes of the menu slots. The tests that call TestGame.Restart
 * expect the saved level and events to come back after the managers are rebuilt.
 */
using UnityEngine;
using Xunit;

public class ProfileTests {

	static VD_ProfileManager Profiles () {
		return TestGame.Manager<VD_ProfileManager>();
	}

	static VD_GameWorldManager World () {
		return TestGame.Manager<VD_GameWorldManager>();
	}

	static string SlotText (string name) {
		// Reads the AssociatedText child of a named slot. GameObject.Find returns null for a
		// missing or inactive object, so this throws unless the slot is shown.
		return GameObject.Find(name).transform.FindChild("AssociatedText").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// A fresh save, past the language screen, with a profile of that name in slot 0.
	/// </summary>
	static void BootWithProfile (string name) {
		TestGame.BootToMainMenu();
		Profiles().CreateProfile(name, 0);
	}

	[Fact]
	public void TypingANameAndReturnStartsTheGameOnTheFirstLevel () {
		TestGame.Boot("Menu");
		// Three Enter presses with waits between them walk from the boot screen to the first-time
		// name keyboard; the waits let each screen change settle before the next key.
		TestGame.Run("key enter", "frames 120", "key enter", "frames 120", "key enter", "frames 60");
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, TestGame.State());

		// An empty name stays on the screen, and the back button waits for a character.
		TestGame.Run("key enter", "frames 10");
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, TestGame.State());
		Assert.False(TestGame.OnHud("BackToMainMenu"));

		// Capped at 15 characters, then Backspace takes the last one.
		TestGame.Run("type Anna-Maria-Magdalena", "key Backspace");
		// The 24 typed characters are cut to 15, "Anna-Maria-Magd", and Backspace leaves the 14
		// checked here.
		Assert.Equal("Anna-Maria-Mag", SlotText("ProfileToInputName"));
		Assert.True(TestGame.OnHud("BackToMainMenu"));
		// Typing alone starts nothing; only the Enter below starts the game.
		Assert.False(World().EventHappened(GameEvent.StartedGame));

		TestGame.Run("key enter", "frames 60");
		VD_HudLoading loading = (VD_HudLoading) TestGame.HudManager().GetHudElement("HudLoading");
		Assert.Equal(World().firstLevel, Application.loadedLevelName);
		// The red channel of the loading HUD's material equals black's, so the loading screen is
		// dark once the first level is in.
		Assert.Equal(Color.black.r, loading.renderer.material.color.r);
		Assert.Equal(World().firstLevel, World().GetLoadedLevelName());
		Assert.True(World().EventHappened(GameEvent.StartedGame));
		// The shortened name, not the typed one, becomes the current profile name.
		Assert.Equal("Anna-Maria-Mag", Profiles().GetCurrentProfileName());
	}

	[Fact]
	public void TheReachedLevelIsSavedAndANewBootReadsItBackWithItsColours () {
		BootWithProfile("Anna");
		// What the start of level 203 does.
		Profiles().UpdateSelectedProfileLevel(203, true, true);
		// With both flags true, the level is stored under the "level" key straight away.
		Assert.Equal(203, PlayerPrefs.GetInt("level"));

		TestGame.Manager<VD_MenuManager>().SetGameState(GameState.SelectProfileMenu);
		TestGame.Run("frames 150");
		// Slot 0 shows the name and the level joined by a space; slot 1 was never created and
		// shows an empty string.
		Assert.Equal("Anna 203", SlotText("Profile0"));
		Assert.Equal("", SlotText("Profile1"));
		// This key path ends on the delete confirmation for slot 0, which carries the same label
		// as the slot.
		TestGame.Run("key down", "key down", "key down", "key right", "key enter", "frames 10");
		Assert.Equal(GameState.DeleteProfileConfirmation, TestGame.State());
		Assert.Equal("Anna 203", SlotText("ProfileToConfirmDelete"));

		// After the restart, the level and the colour events come only from what was saved: 203
		// brings green and eraser but not brown.
		TestGame.Restart("Menu");
		Assert.Equal(203, Profiles().GetSelectedProfileLevel());
		Assert.True(World().EventHappened(GameEvent.GetGreenColor) && World().EventHappened(GameEvent.GetEraserColor));
		Assert.False(World().EventHappened(GameEvent.GetBrownColor));
	}

	[Fact]
	public void AnEventIsSetOnceAndSavedOnlyThen () {
		BootWithProfile("Anna");
		// Deleting the key first means that its return shows the event call saved.
		PlayerPrefs.DeleteKey("level");

		Assert.True(Profiles().SetGameEventHappened(GameEvent.HasDoneEraserTutorial));
		Assert.True(PlayerPrefs.HasKey("level"));
		PlayerPrefs.DeleteKey("level");
		// A second set of the same event returns false and writes nothing, so the key stays
		// absent.
		Assert.False(Profiles().SetGameEventHappened(GameEvent.HasDoneEraserTutorial));
		Assert.False(PlayerPrefs.HasKey("level"));

		// Removing works the same way: it returns true only when there was an event to remove.
		Assert.True(Profiles().RemoveEventHappened(GameEvent.HasDoneEraserTutorial));
		Assert.False(Profiles().RemoveEventHappened(GameEvent.HasDoneEraserTutorial));
		Assert.False(Profiles().EventHappened(GameEvent.HasDoneEraserTutorial));
	}

	[Fact]
	public void ClearingTheChallengeLevelsRaisesTheirEventsInOrder () {
		BootWithProfile("Anna");
		// Three challenge levels keep the counting below small.
		World().levelNumbers = new[] { 101, 102, 103 };

		Assert.True(Profiles().SetClearedLevelInChallengeMode(102));
		// A level counts once; clearing 102 again returns false, and one level of three is not
		// enough for any event.
		Assert.False(Profiles().SetClearedLevelInChallengeMode(102));
		Assert.False(Profiles().EventHappened(GameEvent.ClearedAllLevelsInChallengeModeExceptLast));

		// With 101 and 102 cleared, all but the last, 103, are done.
		Profiles().SetClearedLevelInChallengeMode(101);
		Assert.True(Profiles().EventHappened(GameEvent.ClearedAllLevelsInChallengeModeExceptLast));
		Assert.False(Profiles().EventHappened(GameEvent.GameClearedInChallengeMode));

		// Clearing the last level raises the game-cleared event.
		Profiles().SetClearedLevelInChallengeMode(103);
		Assert.True(Profiles().EventHappened(GameEvent.GameClearedInChallengeMode));
	}

	[Fact]
	public void DeletingAProfileClearsTheLevelAndEmptiesTheSlot () {
		BootWithProfile("Anna");
		Profiles().UpdateSelectedProfileLevel(305, true, true);

		// Deleting slot 0 sets the stored level to 0 and empties the slot.
		Profiles().DeleteProfile(0);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Assert.True(Profiles().IsProfileEmpty(0));

		// Nothing comes back after the restart, and no colour event such as blue is read back.
		TestGame.Restart("Menu");
		Assert.True(Profiles().IsProfileEmpty(0));
		Assert.Equal(0, Profiles().GetSelectedProfileLevel());
		Assert.False(World().EventHappened(GameEvent.GetBlueColor));
	}

	[Fact]
	public void TheCheatNameUnlocksEverythingOnlyWhileCheatsAreAllowed () {
		TestGame.Boot("Menu");
		// With cheats off, the special name makes an ordinary profile at level 0.
		World().allowCheats = false;
		Profiles().CreateProfile("L'ESCUM!", 0);
		Assert.Equal(0, Profiles().GetSelectedProfileLevel());
		Assert.False(Profiles().IsLEscum());

		World().allowCheats = true;
		// With cheats on, the same name stores level 600 and unlocks the Internet language.
		Profiles().CreateProfile("L'ESCUM!", 0);
		Assert.True(Profiles().IsLEscum());
		Assert.Equal(600, PlayerPrefs.GetInt("level"));
		Assert.True(World().EventHappened(GameEvent.UnlockedInternetLanguage));
		// IsLEscum checks allowCheats on each call, so turning cheats off makes it false again
		// while the profile stays as it is.
		World().allowCheats = false;
		Assert.False(Profiles().IsLEscum());

		// After the restart, the saved profile brings back every colour event and GameCleared.
		TestGame.Restart("Menu");
		Assert.All(new[] { GameEvent.GetBlueColor, GameEvent.GetGreenColor, GameEvent.GetBrownColor, GameEvent.GetRedColor, GameEvent.GetYellowColor, GameEvent.GameCleared },
			e => Assert.True(World().EventHappened(e), e.ToString()));
	}
}
