/*
 * Exercises the game's scene flow: the level selector, level swaps, demo and date limits, the
 * loader's progress text, the bundle stream loader and the web player's host check. Tests boot
 * scenes through TestGame, some with environment variables that are set only for the length of the
 * boot. The stream tests build their own VD_StreamLoader and step it by hand, one engine frame and
 * then one Update, against bundle files written into a fresh data folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests {

	/// <summary>
	/// Reads the loader scene's text, which holds either a percentage or an error message.
	/// </summary>
	static string LoaderText () {
		return GameObject.Find("LoaderPerc").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Reads the text of the HUD element that shows the level stream's progress, or its error.
	/// </summary>
	static string LevelStreamText () {
		return GameObject.Find("HudLoaderLevelPerc").transform.FindChild("AssociatedText").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Boots a scene with the host's environment settings, then clears them.
	/// </summary>
	static void BootWith (string scene, params string[] settings) {
		// Settings come as name and value pairs, so their count must be even.
		for (int i = 0; i < settings.Length; i += 2)
			Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);
		try {
			TestGame.Boot(scene);
		}
		finally {
			// The finally block clears every variable even when the boot throws, so no setting
			// carries over into the next test; a null value removes the variable.
			for (int i = 0; i < settings.Length; i += 2)
				Environment.SetEnvironmentVariable(settings[i], null);
		}
	}

	/// <summary>
	/// Boots to the main menu with a profile that has reached the given level.
	/// </summary>
	static void MainMenuAtLevel (int level, params string[] settings) {
		BootWith("Menu", settings);
		// Enter on the language screen, then 150 frames for the main menu to settle, before the
		// profile's level is set.
		TestGame.Run("key enter", "frames 150");
		// Level numbers read as world times 100 plus level: 203 is world 2, level 3, which the
		// next test sees as the focused button.
		TestGame.Manager<VD_ProfileManager>().UpdateSelectedProfileLevel(level, true, true);
	}

	[Fact]
	public void ContinueOpensTheReachedWorldAndALevelButtonLoadsItsLevel () {
		MainMenuAtLevel(203);
		// Continue opens the selector on the reached world, with focus on the reached level's
		// button.
		TestGame.Run("click ContinueGameButton");
		Assert.Equal(GameState.SelectLevelMenuWorld02, TestGame.State());
		Assert.Equal("World02-Level03", Host.Start.Focus().name);

		// The arrows slide the map to the neighbouring world, by mouse or by moving the focus onto them.
		TestGame.Run("click World02-World01Levels", "frames 40");
		Assert.Equal(GameState.SelectLevelMenuWorld01, TestGame.State());
		TestGame.Run("key right", "frames 40");
		Assert.Equal(GameState.SelectLevelMenuWorld02, TestGame.State());

		// A level button loads its scene and starts play within 60 frames.
		TestGame.Run("click World02-Level02", "frames 60");
		Assert.Equal("World02-Level02", Application.loadedLevelName);
		Assert.Equal(GameState.Playing, TestGame.State());
	}

	[Fact]
	public void ASlideThatEndsAfterLeavingTheSelectorChangesNothing () {
		MainMenuAtLevel(203);
		// The Back click comes before the 40-frame slide toward world 1 ends, so the slide's end
		// must neither move the map from x 0 nor change the state.
		TestGame.Run("click ContinueGameButton", "click World02-World01Levels", "click SelectLevelBackToMainMenu2", "frames 40");
		Assert.Equal(GameState.MainMenu, TestGame.State());
		Assert.Equal(0, GameObject.Find("LevelMap").transform.position.x);
	}

	[Fact]
	public void ALevelSwapDestroysTheOldLevelAndKeepsTheManagers () {
		TestGame.Boot("World01-Level01");
		GameObject ground = GameObject.Find("Ground");
		VD_GameWorldManager world = TestGame.Manager<VD_GameWorldManager>();
		VD_HudManager hudManager = TestGame.HudManager();
		// The swap is checked frame by frame: one frame destroys the old level's objects and
		// enters the loading state, and two more frames bring the new scene into play.
		world.LoadLevel("World01-Level02", true);
		Engine.Frame();
		Assert.Equal(GameState.LoadingNextLevel, TestGame.State());
		// The held reference compares equal to null once Unity has destroyed its object.
		Assert.True(ground == null);

		TestGame.Run("frames 2");
		Assert.Equal("World01-Level02", Application.loadedLevelName);
		Assert.Equal(GameState.Playing, TestGame.State());
		// World01-Level02 maps to 102, following world times 100 plus level.
		Assert.Equal(102, world.GetLevelNumber());
		// The world and HUD managers are the same instances after the swap, so they persist across
		// the level load.
		Assert.Same(world, TestGame.Manager<VD_GameWorldManager>());
		Assert.Same(hudManager, TestGame.HudManager());
		Assert.NotNull(GameObject.Find("Ground"));

		// A queued state that is neither play nor a menu still starts the level in it.
		world.LoadLevel("World01-Level01", false, GameState.PauseMainMenu);
		TestGame.Run("frames 3");
		Assert.Equal(GameState.PauseMainMenu, TestGame.State());
	}

	[Fact]
	public void TheDemoLocksWorldsAndEndsPastItsLevelsAndAPassedDateFreezesTheGame () {
		// The demo list allows only levels 101 and 102, so world 2 cannot be opened and the level
		// 3 button leads to the end-demo cutscene.
		MainMenuAtLevel(201, "GAME_DEMO_LEVELS", "101,102");
		TestGame.Run("click ContinueGameButton", "click World02-World01Levels", "frames 40");
		Assert.Equal(GameState.SelectLevelMenuWorld01, TestGame.State());
		// World 2 has no demo level.
		TestGame.Run("click World01-World02Levels", "frames 40");
		Assert.Equal(GameState.SelectLevelMenuWorld01, TestGame.State());
		TestGame.Run("click World01-Level03", "frames 60");
		Assert.Equal(TestGame.Manager<VD_GameWorldManager>().endDemoCutSceneLevel, Application.loadedLevelName);
		Assert.Equal(GameState.EndDemoScreen, TestGame.State());
		Assert.True(TestGame.OnHud("NoThanksButton"));

		// A maximum date already passed makes the boot request a quit and freezes play: holding
		// right moves nothing and no time is counted.
		BootWith("World01-Level01", "GAME_MAX_DATE", "2000-01-01");
		Assert.True(Application.isQuitRequested);
		GameObject hero = TestGame.Manager<VD_LogicBorn>().gameObject;
		Vector3 position = hero.transform.position;
		Input.PressKey(KeyCode.RightArrow);
		Engine.Frames(30);
		Assert.Equal(0, TestGame.Manager<VD_GameWorldManager>().GetTimePlayed());
		Assert.Equal(position, hero.transform.position);
	}

	[Fact]
	public void TheLoaderStreamsIntoTheMenuAndBundlesStreamInOrder () {
		// A fresh data folder keeps bundle files from other tests out.
		Application.dataPath = Path.Combine(TestGame.NewFolder(), "Data");
		TestGame.Boot("Loader");
		TestGame.Run("frames 30");
		Assert.Equal("25%", LoaderText());
		Assert.Equal(50, GameObject.Find("LoadingBar").transform.localScale.x, 0);
		TestGame.Run("frames 100");
		Assert.Equal("Menu", Application.loadedLevelName);

		string folder = Host.FlowScene.BundleFolder();
		Directory.CreateDirectory(folder);
		// Each bundle is written as Streamed-<level>.unity3d holding its level name as text, and
		// World02-Level02 has no file.
		foreach (string bundle in new[] { "StartWorld00", "World00-Level01", "World01-Level01", "StartWorld01", "World02-Level01", "World02-LevelGreen" })
			File.WriteAllText(Path.Combine(folder, "Streamed-" + bundle + ".unity3d"), bundle);
		VD_StreamLoader stream = new VD_StreamLoader();
		stream.Initialize();
		// A step is one engine frame followed by one loader Update, and the assertions below count
		// these steps.
		Action step = () => { Engine.Frame(); stream.Update(); };
		step();
		// After one step the first bundle is loadable but a later one in the list is not, so
		// bundles stream one at a time, in order.
		Assert.True(stream.CanLevelBeLoaded("StartWorld00"));
		Assert.False(stream.CanLevelBeLoaded("StartWorld01"));

		// The requested level moves ahead of the queue: it streams next, still before
		// StartWorld01.
		stream.SetNextLevelToLoad("World02-Level01");
		step();
		Assert.True(stream.CanLevelBeLoaded("World02-Level01"));
		Assert.False(stream.CanLevelBeLoaded("StartWorld01"));

		// Next comes World02-Level02, whose bundle is missing; "error" stays while World02-LevelGreen streams.
		step();
		Assert.False(stream.CanLevelBeLoaded("World02-Level02"));
		// At four bytes a frame, the 18-byte World02-LevelGreen bundle needs five frames, so it is
		// still incomplete after the next two steps.
		WWW.bytesPerFrame = 4;
		step();
		step();
		Assert.False(stream.CanLevelBeLoaded("World02-LevelGreen"));
		Assert.Equal("error", LevelStreamText());
	}

	[Fact]
	public void TheLoaderShowsAnErrorOnlyOnceTheStreamStalls () {
		TestGame.Boot("Loader");
		// A slow stream moves less than minMargin a frame, but keeps moving.
		Engine.RegisterScene("Menu", Host.MenuScene.Build, 100);
		TestGame.Run("frames 1300");
		Assert.EndsWith("%", LoaderText());
		Engine.RegisterScene("Menu", Host.MenuScene.Build, float.MaxValue);
		TestGame.Run("frames 1300");
		Assert.Equal("Error: please, reload application", LoaderText());
	}

	[Fact]
	public void LevelsStreamedAlreadyAreSkippedAndTheStreamEnds () {
		Application.dataPath = Path.Combine(TestGame.NewFolder(), "Data");
		TestGame.BootToMainMenu();
		// The Menu scene's levels are streamed; of the list only StartWorld00 is left, and its bundle is there.
		foreach (string level in new[] { "StartWorld01", "StartWorld02", "World02-LevelGreen", "EndDemoCutscene" })
			Engine.RegisterScene(level, () => { }, 0);
		Directory.CreateDirectory(Host.FlowScene.BundleFolder());
		File.WriteAllText(Path.Combine(Host.FlowScene.BundleFolder(), "Streamed-StartWorld00.unity3d"), "StartWorld00");
		VD_StreamLoader stream = new VD_StreamLoader();
		stream.Initialize();
		Action step = () => { Engine.Frame(); stream.Update(); };
		step();
		step();
		Assert.True(stream.CanLevelBeLoaded("StartWorld00"));
		// Two steps are enough for StartWorld00 to download and for the stream to finish at 100%.
		Assert.Equal("100%", LevelStreamText());

		// With every level streamed, nothing is downloaded.
		Engine.RegisterScene("StartWorld00", () => { }, 0);
		// A new loader finds nothing left to fetch and reports the level loadable on its first
		// step.
		stream = new VD_StreamLoader();
		stream.Initialize();
		step();
		Assert.True(stream.CanLevelBeLoaded("StartWorld00"));
	}

	[Fact]
	public void TheWebPlayerStartsOnlyOnAListedHost () {
		string list = Path.Combine(TestGame.NewFolder(), "valid.txt");
		// The list has a blank line and a CR-LF line between the two hosts, and these must not
		// count as entries.
		File.WriteAllText(list, "games.example.org\n   \n\r\nplay.example.net\n");
		// Returns the scene reached after 200 frames, or the loader's message when the game stayed
		// on the loader.
		Func<string, string, string> start = (page, validURLs) => {
			BootWith("Loader", "GAME_WEB_PLAYER_URL", page, "GAME_VALID_URL_LIST", validURLs);
			TestGame.Run("frames 200");
			return Application.loadedLevelName == "Loader" ? LoaderText() : Application.loadedLevelName;
		};
		Assert.Equal("Menu", start("http://play.example.net/game/index.html", list));
		Assert.Equal("Invalid URL pirate.example.com", start("http://pirate.example.com/index.html", list));
		// A list path that does not exist gives the could-not-check message, naming the page's
		// host.
		Assert.Equal("Could not check the URL play.example.net", start("http://play.example.net/index.html", list + ".missing"));
		// A local page has no host: the list's blank lines don't let it pass.
		Assert.Equal("Invalid URL ", start("file:///home/someone/index.html", list));
	}
}
