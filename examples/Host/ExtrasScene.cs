using System;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The extras: the main-menu entries and the Extras menu of the "Menu" scene, the "ArtGallery" scene and a scene
	/// for each minigame. The minigames' own play is not in the code, so each scene gives its controller the points.
	/// </summary>
	public static class ExtrasScene {

		public static readonly string[] Minigames = { "Crawlaggar", "Vaccumore", "Shyphonith", "Klimeth", "Custodiss" };
		// Medals at 100, 200 and 300 points.
		static readonly int[] points = { 120, 40, 250, 320, 0 };

		public static void Register () {
			Engine.RegisterScene("ArtGallery", ArtGallery);
			for (int i = 0; i < Minigames.Length; i++) {
				int minigame = i;
				Engine.RegisterScene(Minigames[i], () => Minigame(minigame));
			}
		}

		/// <summary>
		/// The main-menu entries and the Extras menu (called from MenuScene.Build).
		/// </summary>
		public static void BuildMenu () {
			VD_HudMenuButtonOnlyTextWithNewContent extras = Hud.Text<VD_HudMenuButtonOnlyTextWithNewContent>("ExtrasButton", null, 0.5f, 0.28f);
			extras.gameStateWhenPressed = GameState.ExtrasMenu;
			extras.Button = VD_HudMenuButtonOnlyTextWithNewContent.ButtonType.MINIGAME;
			Hud.Marker(extras, "NewContent");
			VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent gallery = Load<VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent>("ArtgalleryButton", 0.5f, 0.2f, "ArtGallery", GameState.ArtGallery);
			Hud.Marker(gallery, "NewContent");
			// Below Quit; while they are blocked (untouchable) the focus passes over them.
			Hud.Column(Find("QuitGameButton"), extras, gallery, Find("SoundCheckbox"));

			Hud.Label("ExtrasLabel", null, 0.5f, 0.9f);
			VD_HudMenuButtonOnlyText back = Hud.Text<VD_HudMenuButtonOnlyText>("ExtrasBackToMainMenu", null, 0.1f, 0.08f);
			back.gameStateWhenPressed = GameState.MainMenu;
			foreach (string minigame in Minigames) {
				Load<VD_HudMenuButtonOnlyTextLoadLevel>(minigame, 0.25f, 0.7f - 0.1f * Array.IndexOf(Minigames, minigame), minigame, GameState.Minigame);
			}
			Hud.Background<VD_HudElementTextured>("ArcadeBackground", null);
			Hud.Textured<VD_HudElementTextured>("ArcadeMachine", null, 0.7f, 0.55f, 256, 320).isTouchable = false;
			Hud.Textured<VD_HudElementTextured>("RecordBackground", null, 0.7f, 0.2f, 256, 64).isTouchable = false;
			Hud.Label("RecordLabel", null, 0.65f, 0.2f);
			Hud.Label("RecordPoints", null, 0.78f, 0.2f).doNotLoadText = true;

			string unlocked = Environment.GetEnvironmentVariable("GAME_UNLOCKED_EXTRAS");
			if (unlocked != null) {
				string[] counts = unlocked.Split(' ');
				SavedExtras save = Scenes.Obj("SavedExtras", null).AddComponent<SavedExtras>();
				save.minigames = int.Parse(counts[0]);
				save.pictures = counts.Length > 1 ? int.Parse(counts[1]) : 0;
			}
		}

		/// <summary>
		/// The gallery is a scene of its own, which the art gallery entry loads (a load entry acts only across scenes).
		/// </summary>
		static void ArtGallery () {
			Scenes.Loader(GameState.ArtGallery, 0, "Menu");
			Hud.Background<VD_HudElementTextured>("MainMenu-Background", null);
			Hud.Background<VD_HudElementTextured>("ArtGalleryBackground", null);
			Hud.Label("ExtrasLabel", null, 0.5f, 0.9f);
			VD_HudElement back = Load<VD_HudMenuButtonOnlyTextLoadLevel>("ExtrasBackToMainMenu", 0.1f, 0.08f, "Menu", GameState.MainMenu);

			VD_HudButtonArtGalleryLowResolution image = Hud.Textured<VD_HudButtonArtGalleryLowResolution>("ImageLow", null, 0.5f, 0.55f, 480, 360);
			image.isTouchable = false;
			image.lowResolutionPictures = new Material[9];
			image.highResolutionPictures = new Material[9];
			for (int i = 0; i < 9; i++) {
				image.lowResolutionPictures[i] = new Material("PictureLow" + (i + 1));
				image.highResolutionPictures[i] = new Material("PictureHigh" + (i + 1));
				Hud.Textured<VD_HudElementTextured>("Page" + i, null, 0.5f, 0.15f, 64, 24).isTouchable = false;
			}
			image.lockedPicture = new Material("PictureLocked");
			VD_HudButton previous = Hud.Textured<VD_HudButton>("PreviousPageButton", null, 0.1f, 0.55f, 64, 64);
			VD_HudButton next = Hud.Textured<VD_HudButton>("NextPageButton", null, 0.9f, 0.55f, 64, 64);
			Hud.Row(previous, next);
			previous.mDownHudElement = next.mDownHudElement = back;
			back.mUpHudElement = next;
		}

		/// <summary>
		/// A minigame scene: the controller, the pause menu, the Settings elements, the confirmations and the finish
		/// screen.
		/// </summary>
		static void Minigame (int minigame) {
			Scenes.Loader(GameState.Minigame, 0, "Menu");
			VD_MiniGameController controller = Scenes.Obj("MiniGameController", null).AddComponent<VD_MiniGameController>();
			controller.mBronzeMedalPoints = 100;
			controller.mSilverMedalPoints = 200;
			controller.mGoldMedalPoints = 300;
			controller.mPoints = points[minigame];
			controller.mTimeLimit = 10;
			controller.mMinigame = (ExtrasUnviewedMinigameEvents) minigame;

			Hud.Background<VD_HudElementTextured>("HudPauseBackground", null);
			Hud.Column(Button("HudPauseMinigameResumeGame", 0.5f, 0.65f, GameState.Minigame),
				Button("HudPauseMinigameSettingsMenu", 0.5f, 0.55f, GameState.PauseMinigameSettingsMenu),
				Button("HudPauseMinigameResetLevel", 0.5f, 0.45f, GameState.ConfirmPauseMinigameResetLevel),
				Button("HudPauseMinigameBackToMainMenu", 0.5f, 0.35f, GameState.ConfirmPauseMinigameBackToMainMenu));
			Button("SettingsBack", 0.1f, 0.08f, GameState.MinigamePause);
			Confirm("ConfirmPauseMinigameResetLevel", GameState.MinigamePause, true);
			Confirm("ConfirmPauseMinigameBackToMainMenu", GameState.MinigamePause, false);
			Confirm("ConfirmMinigameResetLevel", GameState.MinigameFinish, true);
			Confirm("ConfirmMinigameBackToMainMenu", GameState.MinigameFinish, false);

			Hud.Background<VD_HudElementTextured>("BackgroundFinish", null);
			Hud.Background<VD_HudElementTextured>("BackgroundEndMinigame", null);
			Hud.Row(Button("ResetLevel", 0.4f, 0.2f, GameState.ConfirmMinigameResetLevel), Button("BackToMainMenu", 0.6f, 0.2f, GameState.ConfirmMinigameBackToMainMenu));
			Hud.Label("GameOverLabel", null, 0.5f, 0.85f);
			Hud.Label("FinalScore", null, 0.5f, 0.6f).doNotLoadText = true;
			Hud.Text<VD_HudScoreLabel>("ScoreLabel", null, 0.5f, 0.7f).isTouchable = false;
			Hud.Label("NewRecordLabel", null, 0.5f, 0.5f);
			foreach (string flag in new[] { "FlagBack", "FlagTop", "BronzeTrophy", "SilverTrophy", "GoldTrophy" }) {
				Hud.Textured<VD_HudElementTextured>(flag, null, 0.8f, 0.6f, 96, 128).isTouchable = false;
			}
		}

		/// <summary>
		/// A confirmation: icon, label, Yes (the reset through the black fade, or back to the Extras menu) and No.
		/// </summary>
		static void Confirm (string name, GameState no, bool reset) {
			Hud.Textured<VD_HudElementTextured>(name + "Icon", null, 0.5f, 0.7f, 96, 96).isTouchable = false;
			Hud.Label(name + "Label", null, 0.5f, 0.55f);
			VD_HudElement yes = reset ? Hud.Textured<VD_HudButtonResetLevelMinigame>(name + "Yes", null, 0.4f, 0.4f, 96, 48)
				: Load<VD_HudMenuButtonOnlyTextLoadMinigamesWithNewContent>(name + "Yes", 0.4f, 0.4f, "Menu", GameState.ExtrasMenu);
			if (!reset) Hud.Marker(yes, "NewContent");
			Hud.Row(yes, Button(name + "No", 0.6f, 0.4f, no));
		}

		static VD_HudMenuMinigameButton Button (string name, float x, float y, GameState state) {
			VD_HudMenuMinigameButton button = Hud.Textured<VD_HudMenuMinigameButton>(name, null, x, y, 160, 48);
			button.gameStateWhenPressed = state;
			return button;
		}

		static T Load<T> (string name, float x, float y, string level, GameState state) where T : VD_HudMenuButtonOnlyTextLoadLevel {
			T button = Hud.Text<T>(name, null, x, y);
			button.LevelToLoad = level;
			button.mStateToLoad = state;
			return button;
		}

		static VD_HudElement Find (string name) {
			return GameObject.Find(name).GetComponent<VD_HudElement>();
		}
	}

	/// <summary>
	/// Stands in for a saved game with extras unlocked: nothing in the code unlocks them,
	/// so GAME_UNLOCKED_EXTRAS="minigames pictures" unlocks that many, still unviewed, the first time the menu starts.
	/// </summary>
	public class SavedExtras : MonoBehaviour {

		public int minigames, pictures;

		void Start () {
			VD_GameWorldManager world = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
			if (world.GetUnlockedMinigameCount() > 0 || world.GetUnlockedArtGalleryCount() > 0) return;
			for (int i = 0; i < minigames; i++) {
				world.SetUnlockedMinigameHappened((UnlockedMinigames) i);
				world.SetUnviewedMinigame((ExtrasUnviewedMinigameEvents) i);
			}
			for (int i = 0; i < pictures; i++) {
				world.SetUnlockedArtGalleryHappened((UnlockedArtGallery) i);
				world.SetUnviewedArtGallery((ExtrasUnviewedArtGalleryEvents) i);
			}
		}
	}
}
