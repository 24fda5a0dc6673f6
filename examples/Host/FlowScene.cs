using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host {

	/// <summary>
	/// Level selection, level scenes, the streamed start and the demo and web-player limits, with the host settings of
	/// the README (GAME_WEB_PLAYER_URL, GAME_VALID_URL_LIST, GAME_DEMO_LEVELS, GAME_MAX_DATE).
	/// </summary>
	public static class FlowScene {

		// Seconds the "Menu" scene takes to stream when the game starts from the loader scene.
		public const float MenuStreamSeconds = 2;
		// From the loader, a level waits for its bundle (the stream would take an hour).
		public const float LevelStreamSeconds = 3600;

		public static void Register () {
			Engine.RegisterScene("Loader", BuildLoader);
			VD_GameWorldManager world = Prefabs.GameWorldManager.GetComponent<VD_GameWorldManager>();
			Engine.RegisterScene(world.endDemoCutSceneLevel, BuildEndDemo);
			RegisterLevels(0);
			VD_AudioManager audio = Prefabs.AudioManager.GetComponent<VD_AudioManager>();
			List<AudioClip> songs = new List<AudioClip>(audio.songs);
			for (int n = 2; n <= 5; n++)
				songs.Add(new AudioClip("World0" + n + "-Level01", 150f));
			audio.songs = songs.ToArray();
			List<KeyValuePair<string, int>> levels = SelectorLevels();
			world.levelNames = levels.ConvertAll(l => l.Key).ToArray();
			world.levelNumbers = levels.ConvertAll(l => l.Value).ToArray();

			string webPlayerURL = Environment.GetEnvironmentVariable("GAME_WEB_PLAYER_URL");
			string validURLList = Environment.GetEnvironmentVariable("GAME_VALID_URL_LIST") ?? "";
			if (!string.IsNullOrEmpty(webPlayerURL)) {
				Application.isWebPlayer = true;
				Application.absoluteURL = webPlayerURL;
				world.validURLlist = validURLList;
			}

			string demo = Environment.GetEnvironmentVariable("GAME_DEMO_LEVELS");
			if (!string.IsNullOrEmpty(demo)) {
				world.isDemo = true;
				world.demoLevels = Array.ConvertAll(demo.Split(','), s => int.Parse(s.Trim(), CultureInfo.InvariantCulture));
			}
			string maxDate = Environment.GetEnvironmentVariable("GAME_MAX_DATE");
			if (!string.IsNullOrEmpty(maxDate)) {
				DateTime date = DateTime.ParseExact(maxDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
				world.hasMaxDate = true;
				world.year = date.Year;
				world.month = date.Month;
				world.day = date.Day;
			}
		}

		/// <summary>
		/// The levels the selector offers, world by world: "World0N-Level0M" and the world's void level last.
		/// </summary>
		public static List<KeyValuePair<string, int>> SelectorLevels () {
			List<KeyValuePair<string, int>> levels = new List<KeyValuePair<string, int>>();
			for (int world = 1; world <= 5; world++) {
				int count = world == 1 ? 8 : 7;
				for (int level = 1; level <= count + 1; level++) {
					string name = "World0" + world + (level > count ? (world == 1 ? "-LevelVOID" : "-LevelVoid") : "-Level0" + level);
					levels.Add(new KeyValuePair<string, int>(name, world * 100 + level));
				}
			}
			return levels;
		}

		/// <summary>
		/// A level scene for each level the selector offers, each leading to the next; streamed ones load only once their
		/// bundle is in (or after streamSeconds).
		/// </summary>
		static void RegisterLevels (float streamSeconds) {
			List<KeyValuePair<string, int>> levels = SelectorLevels();
			for (int i = 0; i < levels.Count; i++) {
				string name = levels[i].Key, next = i + 1 < levels.Count ? levels[i + 1].Key : "Menu";
				int number = levels[i].Value;
				// A world's levels play its first level's song.
				Engine.RegisterScene(name, () => LevelScene.Build(name, number, next).song = "World0" + number / 100 + "-Level01", streamSeconds);
			}
		}

		/// <summary>
		/// The level selector of the "Menu" scene: per world its background, label and level buttons on the level map
		/// (which the map controller slides), the arrows to the neighbouring worlds and the back button.
		/// </summary>
		public static void BuildSelector () {
			Hud.Background<VD_HudElementTextured>("LineAlpha", null).transform.localPosition = new Vector3(0, 0, Hud.Z + 0.2f);
			VD_HudMenuBackgroundController map = Scenes.Obj("LevelMap", null, typeof(VD_HudMenuBackgroundController)).GetComponent<VD_HudMenuBackgroundController>();
			map.moveDistance = VD_ConfigurationManager.GetInstance().GetBasicGameSize().x;

			List<KeyValuePair<string, int>> levels = SelectorLevels();
			for (int world = 1; world <= 5; world++) {
				string prefix = "World0" + world;
				Hud.Background<VD_HudElementTextured>(prefix + "-Background", map.transform);
				Hud.Label(prefix + "-Label", map.transform, 0.5f, 0.8f);

				List<VD_HudElement> buttons = new List<VD_HudElement>();
				foreach (KeyValuePair<string, int> level in levels.FindAll(l => l.Value / 100 == world)) {
					VD_HudMenuButtonOnlyTextLoadLevel button = Hud.Text<VD_HudMenuButtonOnlyTextLoadLevel>(level.Key, map.transform, 0.1f + buttons.Count * 0.1f, 0.5f);
					button.LevelToLoad = level.Key;
					button.mStateToLoad = GameState.Playing;
					// Level buttons show their number, not a text of the pack.
					button.doNotLoadText = true;
					button.transform.FindChild("AssociatedText").GetComponent<TextMesh>().text = world + "-" + (level.Value % 100);
					buttons.Add(button);
				}
				Hud.Row(buttons.ToArray());

				VD_HudMenuButtonOnlyText back = Hud.Text<VD_HudMenuButtonOnlyText>("SelectLevelBackToMainMenu" + world, null, 0.1f, 0.1f);
				back.gameStateWhenPressed = GameState.MainMenu;
				back.mUpHudElement = buttons[0];
				foreach (VD_HudElement button in buttons)
					button.mDownHudElement = back;

				if (world > 1)
					Arrow(prefix + "-World0" + (world - 1) + "Levels", map, BackgroundMoveDirection.ToLeftLevel, (world - 1) * 100 + 1, 0.03f);
				if (world < 5)
					Arrow(prefix + "-World0" + (world + 1) + "Levels", map, BackgroundMoveDirection.ToRightLevel, (world + 1) * 100 + 1, 0.97f);
			}
		}

		/// <summary>
		/// A world link: the arrow that slides the map to the neighbouring world, whose first level is levelNumber.
		/// </summary>
		static void Arrow (string name, VD_HudMenuBackgroundController map, BackgroundMoveDirection direction, int levelNumber, float x) {
			VD_HudChangeSelectLevelWorld arrow = Hud.Textured<VD_HudChangeSelectLevelWorld>(name, null, x, 0.5f, 48, 96);
			arrow.menuBackgroundController = map;
			arrow.moveDirection = direction;
			arrow.levelNumber = levelNumber;
		}

		/// <summary>
		/// Where a demo ends: the end-of-demo screen with its links; "No thanks" goes back to the main menu.
		/// </summary>
		static void BuildEndDemo () {
			Scenes.Loader(GameState.EndDemoScreen, 0, "Menu");
			Hud.Background<VD_HudElementTextured>("MainMenu-Background", null);
			Hud.Textured<VD_HudElementTextured>("Title", null, 0.5f, 0.7f, 512, 128).isTouchable = false;
			VD_HudButtonWebLink fullVersion = Hud.Textured<VD_HudButtonWebLink>("FullVersionButton", null, 0.35f, 0.4f, 128, 48);
			fullVersion.link = WebLinks.FullVersion;
			VD_HudButtonWebLink greenlight = Hud.Textured<VD_HudButtonWebLink>("SteamGreenlightButton", null, 0.65f, 0.4f, 128, 48);
			greenlight.link = WebLinks.SteamGreenlight;
			VD_HudMenuButtonOnlyTextLoadLevel noThanks = Hud.Text<VD_HudMenuButtonOnlyTextLoadLevel>("NoThanksButton", null, 0.5f, 0.2f);
			noThanks.LevelToLoad = "Menu";
			noThanks.mStateToLoad = GameState.MainMenu;
			// This scene has no text pack of its own.
			noThanks.useCustomTextPack = true;
			noThanks.textPackID = "Menu";
			Hud.Row(fullVersion, greenlight);
			Hud.Column(fullVersion, noThanks);
			greenlight.mDownHudElement = noThanks;
		}

		/// <summary>
		/// The streamed start: the percent text, the bar and the debug log; "Menu" streams in over MenuStreamSeconds.
		/// </summary>
		static void BuildLoader () {
			Engine.RegisterScene("Menu", MenuScene.Build, MenuStreamSeconds);
			RegisterLevels(LevelStreamSeconds);
			Scenes.Obj("LoaderPerc", null, typeof(TextMesh), typeof(VD_LoaderPercDisplay)).GetComponent<VD_LoaderPercDisplay>().validURLlist =
				Environment.GetEnvironmentVariable("GAME_VALID_URL_LIST") ?? "";
			Scenes.Obj("LoadingBar", null, typeof(VD_LoadingBar)).transform.localScale = new Vector3(0, 10, 1);
			Scenes.Obj("DebugLog", null, typeof(TextMesh));
		}

		/// <summary>
		/// The level map while it slides, and what the loader scene shows: its text, the bar width and the folder the level
		/// bundles stream from.
		/// </summary>
		public static IEnumerable<string> Describe () {
			GameObject map = GameObject.Find("LevelMap");
			if (map != null && map.transform.position.x != 0)
				yield return "  level map sliding, at x " + map.transform.position.x.ToString("0", CultureInfo.InvariantCulture);
			VD_LoaderPercDisplay loader = UnityEngine.Object.FindObjectOfType(typeof(VD_LoaderPercDisplay)) as VD_LoaderPercDisplay;
			if (loader == null) yield break;
			yield return "  loader \"" + loader.GetComponent<TextMesh>().text + "\" | bar " + GameObject.Find("LoadingBar").transform.localScale.x.ToString("0", CultureInfo.InvariantCulture)
				+ " | bundles from " + BundleFolder();
		}

		/// <summary>
		/// The folder the stream loader reads the level bundles from, as the game works it out.
		/// </summary>
		public static string BundleFolder () {
			return (string) typeof(VD_StreamLoader).GetMethod("GetURL", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(new VD_StreamLoader(), null);
		}
	}
}
