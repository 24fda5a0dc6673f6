/*
 * Checks the main menu's HUD: the first-run language screen, adding and removing elements, the
 * loading overlay's fade, sharing and web links, the rate prompt, the void transition into
 * settings, confirmations, click areas, background tint and focus links. Tests boot to the menu,
 * act through TestGame commands or direct manager calls, and read back the game state, HUD
 * membership and the focused element. RunUntil steps frames until a state is reached, for
 * transitions whose length the tests do not fix.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	static VD_HudElement Element (string name) {
		return TestGame.HudManager().GetHudElement(name);
	}

	[Fact]
	public void StartOpensTheLanguageScreenAndALanguageLeadsToTheMainMenu () {
		TestGame.Boot("Menu");
		// A fresh start opens the first-time language screen, with the music paused and the
		// internet language button left off.
		Assert.Equal(GameState.SelectLanguageFirstTime, TestGame.State());
		Assert.All(new[] { "LanguagesLabel", "LanguageButtonEnglish", "LanguageButtonRussian", "SoundCheckbox" }, name => Assert.True(TestGame.OnHud(name), name));
		Assert.False(TestGame.OnHud("LanguageButtonInternet"));
		Assert.True(TestGame.Manager<VD_AudioManager>().IsSongPaused());

		// Right moves focus off the first language button, and selecting there gives German, leads
		// to the main menu and resumes the music.
		TestGame.Run("key right", "key enter", "frames 30");
		Assert.Equal(GameState.MainMenu, TestGame.State());
		Assert.Equal(Language.German, TestGame.Manager<VD_TextManager>().GetSelectedLanguage());
		Assert.All(new[] { "PlayGameButton", "ContinueGameButton", "SettingsButton", "SoundCheckbox" }, name => Assert.True(TestGame.OnHud(name), name));
		Assert.False(TestGame.OnHud("LanguageButtonEnglish"));
		Assert.Same(Element("PlayGameButton"), Host.Start.Focus());
		Assert.False(TestGame.Manager<VD_AudioManager>().IsSongPaused());
	}

	[Fact]
	public void AddingAnElementShowsItAndRemovingItHidesItAndDropsItsFocus () {
		TestGame.BootToMainMenu();
		VD_HudManager hudManager = TestGame.HudManager();
		VD_HudElement icon = Element("ConfirmNewGameIcon");
		// The icon exists in the scene but stays hidden until it is added to the HUD.
		Assert.False(icon.renderer.enabled);

		hudManager.AddHudElement("ConfirmNewGameIcon");
		Assert.True(hudManager.HasHudElement("ConfirmNewGameIcon"));
		Assert.True(icon.renderer.enabled);

		// Removing the focused button hides its text and leaves nothing focused.
		hudManager.RemoveHudElement("PlayGameButton");
		Assert.False(Element("PlayGameButton").transform.FindChild("AssociatedText").renderer.enabled);
		Assert.Null(Host.Start.Focus());

		// A locked language takes itself off again while it is being added.
		hudManager.AddHudElement("LanguageButtonInternet");
		Assert.False(hudManager.HasHudElement("LanguageButtonInternet"));
		Assert.False(Element("LanguageButtonInternet").renderer.enabled);
	}

	[Fact]
	public void TheLoadingOverlayFadesInAndOutOverItsFadeTime () {
		TestGame.BootToMainMenu();
		VD_HudLoading loading = (VD_HudLoading) Element("HudLoading");
		Assert.True(loading.IsClear());

		// The fade-in spans about 30 frames: halfway through, the overlay is active but not yet
		// opaque.
		loading.Show(true, false);
		TestGame.Run("frames 15");
		Assert.True(loading.IsActive() && !loading.IsOpaque());
		TestGame.Run("frames 15");
		Assert.True(loading.IsOpaque());

		loading.Hide();
		// SkipFrames holds the fade-out back for five frames, so the overlay is still opaque after
		// them, and 30 more frames clear it and switch its renderer off.
		loading.SkipFrames(5);
		TestGame.Run("frames 5");
		Assert.True(loading.IsOpaque());
		TestGame.Run("frames 30");
		Assert.True(loading.IsClear() && !loading.renderer.enabled);

		// With false as the first argument, Show skips the fade and is opaque at once.
		loading.Show(false, false);
		Assert.True(loading.IsOpaque());
	}

	[Fact]
	public void ShareShowsAndHidesTheRateFacebookAndTwitterButtons () {
		TestGame.BootToMainMenu();
		string[] shared = { "RateApplicationButton", "FacebookButton", "TwitterButton" };
		// The Share button toggles all three buttons together.
		TestGame.Run("click ShareButton");
		Assert.All(shared, name => Assert.True(TestGame.OnHud(name), name));
		TestGame.Run("click ShareButton");
		Assert.All(shared, name => Assert.False(TestGame.OnHud(name), name));
	}

	[Fact]
	public void WebLinksOpenTheirUrls () {
		TestGame.BootToMainMenu();
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		TestGame.Run("click SteamGreenlightButton");
		Assert.Equal(world.steamGreenlightLink, Application.lastOpenedURL);
		TestGame.Run("click FullVersionButton");
		Assert.Equal(world.fullVersionLink, Application.lastOpenedURL);
	}

	[Fact]
	public void TheRatePromptIsAskedOnceAfterEnoughPlay () {
		TestGame.BootToMainMenu();
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		VD_ProfileManager profiles = TestGame.Manager<VD_ProfileManager>();
		profiles.CreateProfile("Anna", 0);
		world.SetTimePlayed(1000);

		VD_MenuManager menu = TestGame.Manager<VD_MenuManager>();
		// The prompt is checked when returning to the main menu, so one round trip through extras
		// brings it up and a second round trip shows it is not offered again.
		menu.SetGameState(GameState.ExtrasMenu);
		RunUntil(GameState.ExtrasMenu);
		menu.SetGameState(GameState.MainMenu);
		RunUntil(GameState.MainMenu);
		Assert.True(TestGame.OnHud("RateApplicationButton"));

		menu.SetGameState(GameState.ExtrasMenu);
		RunUntil(GameState.ExtrasMenu);
		menu.SetGameState(GameState.MainMenu);
		RunUntil(GameState.MainMenu);
		Assert.False(TestGame.OnHud("RateApplicationButton"));
	}

	[Fact]
	public void TheAdScreenLoadsTheStartingLevelOnceTheAdIsSkipped () {
		TestGame.Boot("AddsScreen");
		Assert.Equal(GameState.AddsScreen, TestGame.State());
		TestGame.Run("frames 30");
		Assert.Equal("AddsScreen", Application.loadedLevelName);

		TestGame.Run("key space", "frames 60");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	static void RunUntil (GameState state) {
		// The loop gives up after 180 frames, so a state that is never reached fails the assertion
		// instead of looping forever.
		for (int i = 0; i < 180 && TestGame.State() != state; i++) Engine.Frame();
		Assert.Equal(state, TestGame.State());
	}

	[Fact]
	public void KeysWalkTheMainMenuIntoSettingsAndEscapeComesBackThroughTheVoid () {
		TestGame.BootToMainMenu();
		TestGame.Run("key down");
		Assert.Same(Element("SettingsButton"), Host.Start.Focus());

		TestGame.Run("key enter");
		// Enter starts the void transition at once, and it is still running 30 frames later,
		// before settings opens.
		Assert.Equal(GameState.VoidTransitionInside, TestGame.State());
		TestGame.Run("frames 30");
		Assert.Equal(GameState.VoidTransitionInside, TestGame.State());
		RunUntil(GameState.SettingsMenu);
		Assert.True(TestGame.OnHud("SettingsBackToMainMenu"));

		TestGame.Run("key esc");
		Assert.Equal(GameState.VoidTransitionOutside, TestGame.State());
		RunUntil(GameState.MainMenu);
		Assert.True(TestGame.OnHud("PlayGameButton"));
	}

	[Fact]
	public void AConfirmationPlaysTheAlertAndQuitEndsTheGame () {
		TestGame.BootToMainMenu();
		TestGame.Run("click PlayGameButton");
		RunUntil(GameState.ConfirmNewGame);
		VD_MenuManager menu = TestGame.Manager<VD_MenuManager>();
		// The alert sound plays on the menu manager's own object.
		Assert.True(TestGame.Manager<VD_AudioManager>().IsFxPlaying(menu.alertSound, menu.gameObject));

		TestGame.Run("key esc");
		RunUntil(GameState.MainMenu);
		TestGame.Run("click QuitGameButton");
		Assert.True(Application.isQuitRequested);
	}

	[Fact]
	public void AClickOffsetGrowsTheClickAreaOnItsOwnSide () {
		TestGame.BootToMainMenu();
		// Text buttons: "Play" spans x 464 to 560 at y 461; textured ones: Share spans x 232 to 280 at y 77.
		foreach (string name in new[] { "PlayGameButton", "ShareButton" }) {
			// A left offset of 40 widens each click area by 40 to the left: x 440 is 24 left of
			// Play's edge at 464, and x 215 is 17 left of Share's edge at 232.
			Element(name).clickQuadOffsetLeft = 40;
			Element(name).RecalculateHudQuad();
		}
		TestGame.Run("click 440 461");
		RunUntil(GameState.ConfirmNewGame);
		TestGame.Run("key esc");
		RunUntil(GameState.MainMenu);
		TestGame.Run("click 215 77");
		Assert.True(TestGame.OnHud("FacebookButton"));
	}

	[Fact]
	public void ABackgroundShownInOneModeKeepsItsTint () {
		TestGame.BootToMainMenu();
		// As in a scene without the challenge-mode button.
		Object.DestroyImmediate(GameObject.Find("ChallengeModeButton"));
		GameObject background = GameObject.Find("MenuBackground");
		// Since the background is not shown in challenge mode, the update only lowers the alpha to
		// 0.5 and keeps red, green and blue as they were set.
		background.GetComponent<VD_MenuBackground>().showInChallenge = false;
		background.renderer.sharedMaterial.color = new Color(1, 0.5f, 0.25f, 1);
		TestGame.Run("frames 10");
		Assert.Equal(new Color(1, 0.5f, 0.25f, 0.5f), background.renderer.sharedMaterial.color);
	}

	[Fact]
	public void FocusFollowsTheLinksPastElementsOffTheHudAndKeysNeedControl () {
		TestGame.BootToMainMenu();
		// Up from the first button leaves focus where it is.
		TestGame.Run("key up");
		Assert.Same(Element("PlayGameButton"), Host.Start.Focus());

		// With Settings off the HUD, down from Play follows the links past it to Quit.
		TestGame.HudManager().RemoveHudElement("SettingsButton");
		TestGame.Run("key down");
		Assert.Same(Element("QuitGameButton"), Host.Start.Focus());

		VD_InputManager input = TestGame.Manager<VD_InputManager>();
		// With control disabled, neither keys nor clicks act until the left mouse button alone is
		// allowed again.
		input.DisableControl();
		TestGame.Run("key up");
		Assert.Same(Element("QuitGameButton"), Host.Start.Focus());
		TestGame.Run("click ShareButton");
		Assert.False(TestGame.OnHud("FacebookButton"));

		input.SetCanControlMouseLeft(true);
		TestGame.Run("click ShareButton");
		Assert.True(TestGame.OnHud("FacebookButton"));
	}
}
