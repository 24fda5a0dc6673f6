using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Boots the host's scenes for a test, each with a save folder of its own, and drives it with the host's commands.
/// </summary>
public static class TestGame {

	public static void Boot (string scene) {
		Application.persistentDataPath = NewFolder();
		Host.Start.Boot(scene);
	}

	/// <summary>
	/// Boots past the first-run language screen (English) to the main menu.
	/// </summary>
	public static void BootToMainMenu () {
		Boot("Menu");
		Run("key enter", "frames 30");
	}

	/// <summary>
	/// Boots again on the same save folder, as a player restarting the game.
	/// </summary>
	public static void Restart (string scene) {
		Host.Start.Boot(scene);
	}

	public static string NewFolder () {
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>
	/// Runs host commands ("key enter", "click PlayGameButton", "frames 60") in order.
	/// </summary>
	public static void Run (params string[] commands) {
		foreach (string command in commands) {
			if (!Host.Program.Run(command))
				throw new ArgumentException("not a host command: " + command);
		}
	}

	public static GameState State () {
		return Manager<VD_MenuManager>().GetGameState();
	}

	public static T Manager<T> () where T : UnityEngine.Object {
		return (T) UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static VD_HudManager HudManager () {
		return Manager<VD_HudManager>();
	}

	public static bool OnHud (string name) {
		return HudManager().HasHudElement(name);
	}
}
