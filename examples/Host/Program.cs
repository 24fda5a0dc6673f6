using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The start: plays the engine's part. It loads a registered scene, then reads one command a line from standard
	/// input, runs the frames the command needs and prints what the game shows.
	/// </summary>
	public static class Program {

		const string Help = "commands: key <Key> | hold <Key> <frames> | type <text> | mouse <x> <y> | mouse <HudElement> | "
			+ "click <x> <y> | click <HudElement> | press [button] | release [button] | wheel <delta> | frames <n> | state | quit";

		public static int Main (string[] args) {
			Start.Boot(args.Length > 0 ? args[0] : "Menu");
			Console.WriteLine(Help);
			Report();

			string line;
			while (!Application.isQuitRequested && (line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line == "quit") break;
				try {
					if (!Run(line)) Console.WriteLine(Help);
				}
				catch (Exception e) {
					Console.WriteLine("! " + e.Message);
				}
				Report();
			}
			return 0;
		}

		/// <summary>
		/// Runs one command; false when it is not understood.
		/// </summary>
		public static bool Run (string line) {
			string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = w.Length > 1 ? w[1].Trim() : "";
			string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w[0]) {
			case "key":
				Input.TapKey(Start.ParseKey(a[0]));
				Start.Frames(2);
				return true;
			case "hold":
				KeyCode held = Start.ParseKey(a[0]);
				Input.PressKey(held);
				Start.Frames(a.Length > 1 ? int.Parse(a[1]) : 1);
				Input.ReleaseKey(held);
				Start.Frames(1);
				return true;
			case "type":
				Input.TypeText(rest);
				Start.Frames(1);
				return true;
			case "mouse":
				Input.SetMousePosition(Start.ScreenPoint(a));
				Start.Frames(1);
				return true;
			case "click":
				Start.Click(Start.ScreenPoint(a));
				return true;
			case "press":
				Input.PressMouse(a.Length > 0 ? int.Parse(a[0]) : 0);
				Start.Frames(1);
				return true;
			case "release":
				Input.ReleaseMouse(a.Length > 0 ? int.Parse(a[0]) : 0);
				Start.Frames(1);
				return true;
			case "wheel":
				Input.Scroll(float.Parse(a[0], CultureInfo.InvariantCulture));
				Start.Frames(1);
				return true;
			case "frames":
				Start.Frames(int.Parse(a[0]));
				return true;
			case "state":
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// What the game shows after a command: its state, the HUD elements on screen with their text, and the log.
		/// </summary>
		public static void Report () {
			foreach (string line in Start.Describe()) Console.WriteLine(line);
			// A logged exception carries its stack; its first line is enough here.
			foreach (string logged in Debug.TakeLog()) Console.WriteLine("  log: " + logged.Split('\n')[0]);
		}
	}
}
