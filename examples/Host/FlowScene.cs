using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host {

	/// <summary>
	/// Level selection, level scenes, the streamed start and the demo and web-player limits. Host settings (environment):
	/// GAME_WEB_PLAYER_URL turns the web player on at that page URL, GAME_VALID_URL_LIST names the local file of valid
	/// domains its URL check reads, GAME_DEMO_LEVELS (e.g. "1,101,102") makes a demo of those levels, GAME_MAX_DATE
	/// (yyyy-mm-dd) makes the build expire after that day. Level bundles are read from the folder the stream loader
	/// derives from Application.dataPath (GAME_DATA_PATH); the loader scene prints it.
	/// </summary>
	public static class FlowScene {

		// Seconds the "Menu" scene takes to stream when the game starts from the loader scene.
		public const float MenuStreamSeconds = 2;

		public static void Register () {
			Engine.RegisterScene("Loader", BuildLoader);

			string webPlayerURL = Environment.GetEnvironmentVariable("GAME_WEB_PLAYER_URL");
			string validURLList = Environment.GetEnvironmentVariable("GAME_VALID_URL_LIST") ?? "";
			VD_GameWorldManager world = Prefabs.GameWorldManager.GetComponent<VD_GameWorldManager>();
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
		/// The streamed start: the percent text, the bar and the debug log; "Menu" streams in over MenuStreamSeconds.
		/// </summary>
		static void BuildLoader () {
			Engine.RegisterScene("Menu", MenuScene.Build, MenuStreamSeconds);
			Scenes.Obj("LoaderPerc", null, typeof(TextMesh), typeof(VD_LoaderPercDisplay)).GetComponent<VD_LoaderPercDisplay>().validURLlist =
				Environment.GetEnvironmentVariable("GAME_VALID_URL_LIST") ?? "";
			Scenes.Obj("LoadingBar", null, typeof(VD_LoadingBar)).transform.localScale = new Vector3(0, 10, 1);
			Scenes.Obj("DebugLog", null, typeof(TextMesh));
		}

		/// <summary>
		/// What the loader scene shows: its text, the bar width and the folder the level bundles stream from.
		/// </summary>
		public static void Describe (List<string> lines) {
			VD_LoaderPercDisplay loader = UnityEngine.Object.FindObjectOfType(typeof(VD_LoaderPercDisplay)) as VD_LoaderPercDisplay;
			if (loader == null) return;
			lines.Add("  loader \"" + loader.GetComponent<TextMesh>().text + "\" | bar " + GameObject.Find("LoadingBar").transform.localScale.x.ToString("0", CultureInfo.InvariantCulture)
				+ " | bundles from " + BundleFolder());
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
