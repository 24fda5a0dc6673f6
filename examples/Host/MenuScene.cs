/*
 * Builds the Menu scene: the level loader, the main-menu objects and every menu HUD element, then
 * hands on to ProfileHud, FlowScene and ExtrasScene. Order matters: Share finds ShareButton and
 * QuitGameButton by name, so it must run after MainMenu. Button is shared with ProfileHud, which
 * builds its text buttons through it.
 */
using UnityEngine;

namespace Host {

	/// <summary>
	/// The "Menu" scene: the level loader, which creates the managers from their prefabs and opens the menus, the
	/// main-menu void and hero, and the HUD elements the menu manager adds by name.
	/// </summary>
	public static class MenuScene {

		public static void Build () {
			Scenes.Loader(GameState.MainMenu, 0, "Menu");

			// The main-menu objects are scene roots with null parents; only MenuBackground hangs
			// under MainMenuVoid, and it gets its own material.
			GameObject mainMenuVoid = Scenes.Obj("MainMenuVoid", null, typeof(MeshRenderer), typeof(VD_MainMenuVoid), typeof(VD_HudMenuBackgroundControllerMainMenu));
			GameObject menuBackground = Scenes.Obj("MenuBackground", mainMenuVoid.transform, typeof(MeshRenderer), typeof(VD_MenuBackground));
			menuBackground.renderer.sharedMaterial = new Material("MenuBackground");
			Scenes.Obj("BornMainMenu", null, typeof(MeshRenderer), typeof(VD_LogicBornMainMenu));
			Scenes.Obj("BlackQuadMainMenu", null, typeof(MeshRenderer));
			Scenes.Obj("CostatsA", null, typeof(MeshRenderer));
			Scenes.Obj("CostatsB", null, typeof(MeshRenderer));

			Hud.Background<VD_HudElementTextured>("MainMenu-Background", null);
			Hud.Textured<VD_HudElementTextured>("NihilumbraTitle", null, 0.5f, 0.85f, 512, 128).isTouchable = false;
			MainMenu();
			Share();
			ProfileHud.Build();

			// Yes on the new-game question leads to the first-time profile name input, and no
			// leads back to the main menu.
			VD_HudMenuButtonOnlyText yes = Button("ConfirmNewGameYes", 0.4f, 0.4f, GameState.KeyboardInputProfileNameFirstTime);
			VD_HudMenuButtonOnlyText no = Button("ConfirmNewGameNo", 0.6f, 0.4f, GameState.MainMenu);
			Hud.Row(yes, no);
			Hud.Textured<VD_HudElementTextured>("ConfirmNewGameIcon", null, 0.5f, 0.7f, 96, 96).isTouchable = false;
			Hud.Label("ConfirmNewGameLabel", null, 0.5f, 0.55f);

			Hud.Textured<VD_HudButtonChallengeMode>("ChallengeModeButton", null, 0.9f, 0.9f, 64, 64);
			FlowScene.BuildSelector();
			ExtrasScene.BuildMenu();
		}

		/// <summary>
		/// A text-only button with no parent whose gameStateWhenPressed is the given state;
		/// ProfileHud makes its text buttons with it.
		/// </summary>
		internal static VD_HudMenuButtonOnlyText Button (string name, float x, float y, GameState state) {
			VD_HudMenuButtonOnlyText button = Hud.Text<VD_HudMenuButtonOnlyText>(name, null, x, y);
			button.gameStateWhenPressed = state;
			return button;
		}

		static void MainMenu () {
			VD_HudMenuButtonOnlyText play = Button("PlayGameButton", 0.5f, 0.6f, GameState.ConfirmNewGame);
			// Continue is the only main-menu button given no state here.
			VD_HudMenuButtonOnlyText continueGame = Hud.Text<VD_HudMenuButtonOnlyTextContinue>("ContinueGameButton", null, 0.5f, 0.52f);
			VD_HudMenuButtonOnlyTextWithNewContent settings = Hud.Text<VD_HudMenuButtonOnlyTextWithNewContent>("SettingsButton", null, 0.5f, 0.44f);
			settings.gameStateWhenPressed = GameState.SettingsMenu;
			settings.Button = VD_HudMenuButtonOnlyTextWithNewContent.ButtonType.SETTINGS;
			Hud.Marker(settings, "NewContent");
			VD_HudMenuButtonOnlyText quit = Button("QuitGameButton", 0.5f, 0.36f, GameState.Quit);

			VD_HudButtonSoundCheckbox sound = Hud.Textured<VD_HudButtonSoundCheckbox>("SoundCheckbox", null, 0.1f, 0.1f, 48, 48);
			// Each sound look is shared by its normal, touched and selected states: one 48 by 48
			// mesh for muted and one for on.
			sound.normalMeshMUTE = sound.touchedMeshMUTE = sound.selectedMeshMUTE = new Mesh("SoundMuted", 48, 48);
			sound.normalMeshUNMUTE = sound.touchedMeshUNMUTE = sound.selectedMeshUNMUTE = new Mesh("SoundOn", 48, 48);
			VD_HudButtonWebLink fullVersion = Hud.Textured<VD_HudButtonWebLink>("FullVersionButton", null, 0.7f, 0.1f, 128, 48);
			fullVersion.link = WebLinks.FullVersion;
			VD_HudButtonWebLink greenlight = Hud.Textured<VD_HudButtonWebLink>("SteamGreenlightButton", null, 0.85f, 0.1f, 128, 48);
			greenlight.link = WebLinks.SteamGreenlight;
			VD_HudButtonShare share = Hud.Textured<VD_HudButtonShare>("ShareButton", null, 0.25f, 0.1f, 48, 48);

			Hud.Column(play, continueGame, settings, quit, sound);
			Hud.Row(sound, share, fullVersion, greenlight);
			// Share, full version and greenlight get quit as their up link by hand; the sound
			// checkbox sits in the column directly under quit.
			share.mUpHudElement = fullVersion.mUpHudElement = greenlight.mUpHudElement = quit;
		}

		/// <summary>
		/// The three buttons the share button shows above itself.
		/// </summary>
		static void Share () {
			// ShareButton must already exist, so this runs after MainMenu. The three buttons sit
			// 0.1 above the share button, at x 0.2, 0.25 and 0.3, and all lead down to it.
			VD_HudElement share = GameObject.Find("ShareButton").GetComponent<VD_HudElement>();
			VD_HudButton rate = Hud.Textured<VD_HudButton>("RateApplicationButton", null, 0.2f, 0.2f, 48, 48);
			VD_HudButton facebook = Hud.Textured<VD_HudButton>("FacebookButton", null, 0.25f, 0.2f, 48, 48);
			VD_HudButton twitter = Hud.Textured<VD_HudButton>("TwitterButton", null, 0.3f, 0.2f, 48, 48);
			Hud.Row(rate, facebook, twitter);
			rate.mDownHudElement = facebook.mDownHudElement = twitter.mDownHudElement = share;
			// Up from share enters the trio at facebook, its middle button.
			share.mUpHudElement = facebook;
			// With the three hidden, up from the share button goes on past them.
			facebook.mUpHudElement = GameObject.Find("QuitGameButton").GetComponent<VD_HudElement>();
		}
	}
}
