using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Host {

	/// <summary>
	/// What the host and the tests share: booting a scene, running frames, turning typed words into input, and
	/// describing what is on screen.
	/// </summary>
	public static class Start {

		/// <summary>
		/// Forgets everything, builds the prefabs, registers every scene and loads the first one, as Unity does when
		/// the player starts.
		/// </summary>
		public static void Boot (string scene) {
			Engine.Reset();
			Debug.echo = false;
			Scenes.RegisterAll();
			Engine.LoadScene(scene);
			Frames(1);
		}

		public static void Frames (int n) {
			for (int i = 0; i < n && !Application.isQuitRequested; i++) Engine.Frame();
		}

		static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase) {
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow },
			{ "right", KeyCode.RightArrow }, { "enter", KeyCode.Return }, { "esc", KeyCode.Escape },
		};

		public static KeyCode ParseKey (string name) {
			KeyCode key;
			if (keyNames.TryGetValue(name, out key)) return key;
			return (KeyCode) Enum.Parse(typeof(KeyCode), name, true);
		}

		/// <summary>
		/// A screen point from "x y" in pixels, or the centre of a named object as its camera shows it.
		/// </summary>
		public static Vector3 ScreenPoint (string[] words) {
			if (words.Length >= 2) {
				return new Vector3(float.Parse(words[0], CultureInfo.InvariantCulture), float.Parse(words[1], CultureInfo.InvariantCulture), 0);
			}
			GameObject go = GameObject.Find(words[0]);
			if (go == null) throw new ArgumentException("nothing named " + words[0]);
			Vector3 centre = go.renderer != null ? go.renderer.bounds.center : go.transform.position;
			return CameraOf(go).WorldToScreenPoint(centre);
		}

		/// <summary>
		/// HUD elements are drawn by the HUD camera, everything else by the game camera.
		/// </summary>
		static Camera CameraOf (GameObject go) {
			VD_HudManager hudManager = UnityEngine.Object.FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
			if (go.GetComponent<VD_HudElement>() != null && hudManager != null) return hudManager.GetHudCamera().camera;
			return Camera.main;
		}

		/// <summary>
		/// Moves the mouse there, holds the left button one frame and lets it go.
		/// </summary>
		public static void Click (Vector3 screenPoint) {
			Input.SetMousePosition(screenPoint);
			Frames(1);
			Input.PressMouse(0);
			Frames(1);
			Input.ReleaseMouse(0);
			Frames(2);
		}

		public static IEnumerable<string> Describe () {
			List<string> lines = new List<string>();
			VD_MenuManager menuManager = UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
			lines.Add("scene " + Application.loadedLevelName + (menuManager != null ? " | state " + Safe(() => menuManager.GetGameState().ToString()) : ""));
			VD_HudElement focus = Focus();
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(VD_HudElement))) {
				VD_HudElement element = (VD_HudElement) o;
				string text = Text(element.gameObject);
				bool shown = (element.renderer != null && element.renderer.enabled) || text.Length > 0;
				if (element.isAddedToHudManager && shown) lines.Add((element == focus ? "  hud> " : "  hud  ") + element.name + text + Badge(element.transform));
			}
			lines.AddRange(AudioHud.Describe());
			lines.AddRange(ConfigHud.Describe());
			lines.AddRange(ProfileHud.Describe());
			lines.AddRange(FlowScene.Describe());
			lines.AddRange(LevelScene.Describe());
			lines.AddRange(TutorialScene.Describe());
			foreach (Exception e in Engine.Exceptions) lines.Add("  error: " + e.GetType().Name + ": " + e.Message + " (" + e.StackTrace.Split('\n')[0].Trim() + ")");
			Engine.Exceptions.Clear();
			return lines;
		}

		/// <summary>
		/// A shown "NewContent" child: the element's new-content badge.
		/// </summary>
		static string Badge (Transform element) {
			Transform badge = element.FindChild("NewContent");
			return badge != null && badge.renderer.enabled ? " (new)" : "";
		}

		/// <summary>
		/// The shown text of an element: its own TextMesh or the one of its "AssociatedText" child.
		/// </summary>
		static string Text (GameObject go) {
			Transform associated = go.transform.FindChild("AssociatedText");
			TextMesh text = (associated != null ? associated.gameObject : go).GetComponent<TextMesh>();
			bool shown = text != null && text.renderer.enabled && !string.IsNullOrEmpty(text.text);
			return shown ? " \"" + text.text + "\"" : "";
		}

		/// <summary>
		/// The focused element; the HUD manager keeps it to itself, so the host reads it the way a debugger would.
		/// </summary>
		public static VD_HudElement Focus () {
			VD_HudManager hudManager = UnityEngine.Object.FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
			FieldInfo field = typeof(VD_HudManager).GetField("focusedHudElement", BindingFlags.NonPublic | BindingFlags.Instance);
			return hudManager != null ? field.GetValue(hudManager) as VD_HudElement : null;
		}

		static string Safe (Func<string> f) {
			try {
				return f();
			}
			catch (Exception e) {
				return "(" + e.GetType().Name + ")";
			}
		}
	}
}
