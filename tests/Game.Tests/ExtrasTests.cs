/*
 * Drives the extras menu, its minigames and the art gallery through TestGame. Each test boots a
 * scene, feeds it key, click and frame commands, and asserts on the game state, on HUD membership
 * and on which element has focus. Small static helpers look HUD elements up by name and read a
 * child's renderer or text, so each test reads as a script of inputs and checks. Every test boots
 * its own scene first, and the world and profile managers it fetches afterwards belong to that
 * boot.
 */
using UnityEngine;
using Xunit;

public class ExtrasTests {

	/// <summary>
	/// Resolves the name through the HUD manager that TestGame holds for the scene booted last.
	/// </summary>
	static VD_HudElement Element (string name) {
		return TestGame.HudManager().GetHudElement(name);
	}

	/// <summary>
	/// True when the element's NewContent child renders, which is how the unviewed-content badge
	/// shows on a button.
	/// </summary>
	static bool Badge (string name) {
		return Element(name).transform.FindChild("NewContent").renderer.enabled;
	}

	/// <summary>
	/// Reads the text mesh of the element's AssociatedText child, which is the label the HUD
	/// element shows.
	/// </summary>
	static string Text (string name) {
		return Element(name).transform.FindChild("AssociatedText").GetComponent<TextMesh>().text;
	}

	static VD_MiniGameController Controller () {
		return TestGame.Manager<VD_MiniGameController>();
	}

	/// <summary>
	/// Boots a minigame scene with that many points and plays it to its time limit.
	/// </summary>
	static void Finish (string minigame, int points) {
		TestGame.Boot(minigame);
		// The score is written straight into the controller after the boot, so the finish screen
		// judges these points rather than any earned in play.
		Controller().mPoints = points;
		// The assertion below fails if the minigame's time limit ever runs past these 610 frames.
		TestGame.Run("frames 610");
		Assert.Equal(GameState.MinigameFinish, TestGame.State());
	}

	[Fact]
	public void ExtrasLinksTheUnlockedMinigamesAndTheBadgeCountsTheUnviewedOnes () {
		TestGame.Boot("Menu");
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		TestGame.Manager<VD_ProfileManager>().CreateProfile("Anna", 0);
		// With two minigames unlocked and one of them flagged unviewed, the Extras button should
		// carry the badge.
		world.SetUnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame1);
		world.SetUnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame2);
		world.SetUnviewedMinigame(ExtrasUnviewedMinigameEvents.HasViewedMinigame2);
		TestGame.Run("key enter", "frames 30");
		Assert.True(Badge("ExtrasButton"));
		// No picture unlocked: the gallery entry is greyed and the focus passes over it.
		Assert.False(Element("ArtgalleryButton").isTouchable);
		// Four presses of down end on the sound checkbox and one press of up returns to Extras, so
		// no step of the walk stops on the greyed gallery entry.
		TestGame.Run("key down", "key down", "key down", "key down");
		Assert.Same(Element("SoundCheckbox"), Host.Start.Focus());
		TestGame.Run("key up");
		Assert.Same(Element("ExtrasButton"), Host.Start.Focus());

		// The transition into the extras menu runs inside 90 frames, and focus starts on the first
		// minigame in the list.
		TestGame.Run("key enter", "frames 90");
		Assert.Equal(GameState.ExtrasMenu, TestGame.State());
		Assert.True(TestGame.OnHud("ArcadeMachine"));
		Assert.Same(Element("Crawlaggar"), Host.Start.Focus());
		TestGame.Run("key down");
		Assert.Same(Element("Vaccumore"), Host.Start.Focus());
		TestGame.Run("key down");
		Assert.Same(Element("ExtrasBackToMainMenu"), Host.Start.Focus());
		TestGame.Run("key up");
		Assert.Same(Element("Vaccumore"), Host.Start.Focus());
		// Klimeth is locked: a click doesn't start it.
		TestGame.Run("click Klimeth", "frames 90");
		Assert.Equal(GameState.ExtrasMenu, TestGame.State());

		// The last unviewed flag is cleared before leaving, so the badge must be off once the main
		// menu is built again.
		world.RemoveUnviewedMinigameHappened(ExtrasUnviewedMinigameEvents.HasViewedMinigame2);
		TestGame.Run("key esc", "frames 90");
		Assert.Equal(GameState.MainMenu, TestGame.State());
		Assert.False(Badge("ExtrasButton"));
	}

	[Fact]
	public void AMinigameEndsOnItsTimeAndResetStartsItAgain () {
		// 40 points reach no medal, so the label asks for another try and no trophy shows.
		Finish("Vaccumore", 40);
		Assert.Equal("Try again", Text("ScoreLabel"));
		Assert.Equal("40", Text("FinalScore"));
		Assert.False(TestGame.OnHud("BronzeTrophy"));

		// Reset first asks for confirmation, and only the Yes click returns to play, with the
		// loading overlay clear and the finish HUD gone.
		TestGame.Run("click ResetLevel");
		Assert.Equal(GameState.ConfirmMinigameResetLevel, TestGame.State());
		TestGame.Run("click ConfirmMinigameResetLevelYes", "frames 90");
		Assert.Equal(GameState.Minigame, TestGame.State());
		Assert.True(TestGame.Manager<VD_HudLoading>().IsClear());
		Assert.False(TestGame.OnHud("ScoreLabel"));
		// The clock started again with the reset.
		TestGame.Run("frames 450");
		Assert.Equal(GameState.Minigame, TestGame.State());

		// A new boot replaces the Vaccumore scene, and 100 points in Crawlaggar are enough for
		// bronze.
		Finish("Crawlaggar", 100);
		Assert.Equal("Well done!", Text("ScoreLabel"));
		Assert.True(TestGame.OnHud("BronzeTrophy"));
	}

	[Fact]
	public void TheFinishShowsTheBestMedalReachedAndKeepsOnlyABetterRecord () {
		// 250 points give silver but not gold, and since this is the first score it is stored as a
		// record.
		Finish("Shyphonith", 250);
		VD_ProfileManager profile = TestGame.Manager<VD_ProfileManager>();
		Assert.True(TestGame.OnHud("SilverTrophy"));
		Assert.False(TestGame.OnHud("BronzeTrophy") || TestGame.OnHud("GoldTrophy"));
		Assert.True(TestGame.OnHud("NewRecordLabel"));
		Assert.Equal("Silver", profile.GetMinigameTrophy("Shyphonith"));

		// A weaker run of 90 points finishes without a record and leaves the stored 250 unchanged.
		Controller().mPoints = 90;
		TestGame.Run("click ResetLevel", "click ConfirmMinigameResetLevelYes", "frames 700");
		Assert.Equal(GameState.MinigameFinish, TestGame.State());
		Assert.False(TestGame.OnHud("SilverTrophy") || TestGame.OnHud("NewRecordLabel"));
		Assert.Equal(250, profile.GetMinigamePoints("Shyphonith"));
	}

	[Fact]
	public void PauseStopsTheClockAndLeavingReturnsToTheExtrasMenu () {
		TestGame.Boot("Klimeth");
		// The game runs 300 frames before the pause, and the 600 frames spent paused must not
		// count toward the limit.
		TestGame.Run("frames 300", "key esc");
		Assert.Equal(GameState.MinigamePause, TestGame.State());
		TestGame.Run("frames 600", "click HudPauseMinigameResetLevel");
		Assert.Equal(GameState.ConfirmPauseMinigameResetLevel, TestGame.State());
		// The two presses of escape back out of the confirmation and then the pause. The game is
		// still running after 280 more frames but finishes within the next 30, so only about 580
		// frames of play were counted, and the paused 600 were not.
		TestGame.Run("key esc", "key esc", "frames 280");
		Assert.Equal(GameState.Minigame, TestGame.State());
		TestGame.Run("frames 30");
		Assert.Equal(GameState.MinigameFinish, TestGame.State());

		// Leaving a minigame loads the Menu scene straight into the extras menu, and the minigame
		// controller is gone.
		TestGame.Run("click BackToMainMenu", "click ConfirmMinigameBackToMainMenuYes", "frames 120");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(GameState.ExtrasMenu, TestGame.State());
		Assert.Null(Controller());
	}

	[Fact]
	public void TheGalleryPicksThePicturesForTheResolutionAndLeavingClearsOnlyTheViewedOnes () {
		TestGame.Boot("ArtGallery");
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		// Pictures 0, 1 and 3 are unlocked and marked unviewed, while picture 2 stays locked.
		foreach (int picture in new[] { 0, 1, 3 }) {
			world.SetUnlockedArtGalleryHappened((UnlockedArtGallery) picture);
			world.SetUnviewedArtGallery((ExtrasUnviewedArtGalleryEvents) picture);
		}
		// ReloadState rebuilds the menu after the resolution change, and one frame applies it:
		// 1920x1080 picks the high-resolution material and 1024x768 the low one.
		Screen.SetResolution(1920, 1080, false);
		TestGame.Manager<VD_MenuManager>().ReloadState();
		TestGame.Run("frames 1");
		VD_HudButtonArtGalleryLowResolution gallery = TestGame.Manager<VD_HudButtonArtGalleryLowResolution>();
		Assert.Same(gallery.highResolutionPictures[0], gallery.renderer.sharedMaterial);

		Screen.SetResolution(1024, 768, false);
		TestGame.Manager<VD_MenuManager>().ReloadState();
		TestGame.Run("frames 1");
		Assert.Same(gallery.lowResolutionPictures[0], gallery.renderer.sharedMaterial);
		Assert.False(TestGame.OnHud("PreviousPageButton"));
		// Two Next clicks from picture 0 reach picture 2, the locked one, so the locked material
		// shows and the page indicator moves to page 2.
		TestGame.Run("click NextPageButton", "click NextPageButton");
		Assert.Same(gallery.lockedPicture, gallery.renderer.sharedMaterial);
		Assert.True(Element("Page2").renderer.enabled && !Element("Page1").renderer.enabled);

		// Pictures 0 and 1 were seen; 3 stays new.
		TestGame.Run("key esc", "frames 60");
		Assert.Equal(1, world.GetUnviewedArtGalleryCount());
	}
}
