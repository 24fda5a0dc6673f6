using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests {

	static string LoaderText () {
		return GameObject.Find("LoaderPerc").GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// Starts the loader scene with the host's environment settings, then clears them.
	/// </summary>
	static void BootWith (string scene, params string[] settings) {
		for (int i = 0; i < settings.Length; i += 2)
			Environment.SetEnvironmentVariable(settings[i], settings[i + 1]);
		try {
			TestGame.Boot(scene);
		}
		finally {
			for (int i = 0; i < settings.Length; i += 2)
				Environment.SetEnvironmentVariable(settings[i], null);
		}
	}

	[Fact]
	public void TheLoaderStreamsIntoTheMenuAndBundlesStreamInOrder () {
		Application.dataPath = Path.Combine(TestGame.NewFolder(), "Data");
		TestGame.Boot("Loader");
		TestGame.Run("frames 30");
		Assert.Equal("25%", LoaderText());
		Assert.Equal(50, GameObject.Find("LoadingBar").transform.localScale.x, 0);
		TestGame.Run("frames 100");
		Assert.Equal("Menu", Application.loadedLevelName);

		string folder = Host.FlowScene.BundleFolder();
		Directory.CreateDirectory(folder);
		foreach (string bundle in new[] { "StartWorld00", "World00-Level01", "World01-Level01", "StartWorld01", "World02-Level01", "World02-LevelGreen" })
			File.WriteAllText(Path.Combine(folder, "Streamed-" + bundle + ".unity3d"), bundle);
		VD_StreamLoader stream = new VD_StreamLoader();
		stream.Initialize();
		Action step = () => { Engine.Frame(); stream.Update(); };
		step();
		Assert.True(stream.CanLevelBeLoaded("StartWorld00"));
		Assert.False(stream.CanLevelBeLoaded("StartWorld01"));

		stream.SetNextLevelToLoad("World02-Level01");
		step();
		Assert.True(stream.CanLevelBeLoaded("World02-Level01"));
		Assert.False(stream.CanLevelBeLoaded("StartWorld01"));

		// Next comes World02-Level02, whose bundle is missing; "error" stays while World02-LevelGreen streams.
		step();
		Assert.False(stream.CanLevelBeLoaded("World02-Level02"));
		WWW.bytesPerFrame = 4;
		step();
		step();
		Assert.False(stream.CanLevelBeLoaded("World02-LevelGreen"));
		Assert.Equal("error", GameObject.Find("HudLoaderLevelPerc").transform.FindChild("AssociatedText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheWebPlayerStartsOnlyOnAListedHost () {
		string list = Path.Combine(TestGame.NewFolder(), "valid.txt");
		File.WriteAllText(list, "games.example.org\nplay.example.net\n");
		Func<string, string, string> start = (page, validURLs) => {
			BootWith("Loader", "GAME_WEB_PLAYER_URL", page, "GAME_VALID_URL_LIST", validURLs);
			TestGame.Run("frames 200");
			return Application.loadedLevelName == "Loader" ? LoaderText() : Application.loadedLevelName;
		};
		Assert.Equal("Menu", start("http://play.example.net/game/index.html", list));
		Assert.Equal("Invalid URL pirate.example.com", start("http://pirate.example.com/index.html", list));
		Assert.Equal("Could not check the URL play.example.net", start("http://play.example.net/index.html", list + ".missing"));
	}
}
