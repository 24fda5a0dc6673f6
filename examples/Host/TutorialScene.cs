using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The blue colour tutorial: a level (LevelScene) whose first screen holds the tutorial, with its trigger, the marked
	/// ground (particles), its arrows, the mouse pointers it animates and the text it shows when done. The profile
	/// gets blue from the tutorial itself (its event).
	/// </summary>
	public static class TutorialScene {

		public const string Level = "World01-LevelBLUE";

		public static void Register () {
			// The focus points are quads the tutorial scales in design pixels; the darkness hole is its middle quarter.
			Prefabs.GameCamera.transform.FindChild("HudCamera/HudFocusPointLightSpark").GetComponent<MeshFilter>().sharedMesh = new Mesh("HudFocusPointLightSpark", 1, 1);
			Prefabs.GameCamera.transform.FindChild("HudCamera/HudFocusPointDarkness").GetComponent<MeshFilter>().sharedMesh = new Mesh("HudFocusPointDarkness", 4, 4);
			Engine.RegisterScene(Level, Build);
		}

		/// <summary>
		/// The trigger just right of the start, three nodes on the ground top (y -270) at x -60, 0 and 60.
		/// </summary>
		static void Build () {
			// The song of the world's levels (the audio prefab has no clip named after this level).
			LevelScene.Build(Level, 102, "Menu").song = "World01-Level01";
			VD_LogicTutorialColor tutorial = Scenes.Obj("TutorialBlue", null, typeof(VD_LogicTutorialColor)).GetComponent<VD_LogicTutorialColor>();
			tutorial.transform.position = new Vector3(-150, -224, 0);
			// Blue comes with the tutorial, which then runs no more.
			tutorial.tutorialEvent = GameEvent.GetBlueColor;
			tutorial.triggerAlways = false;
			tutorial.UseMouseLeft = true;
			tutorial.enabledArrowAtStep1 = "ArrowLeft";
			tutorial.enabledArrowAtStep2 = "ArrowDown";
			tutorial.TutorialMouseIdle = new Mesh("MouseIdle", 64, 64);
			tutorial.TutorialMouseClickLeft = new Mesh("MouseClickLeft", 64, 64);
			tutorial.TutorialMouseClickRight = new Mesh("MouseClickRight", 64, 64);
			Scenes.Obj("Trigger", tutorial.transform, typeof(VD_LogicBornTrigger)).transform.localPosition = Vector3.zero;

			GameObject particles = Scenes.Obj("Particles", tutorial.transform, typeof(VD_TutorialParticles));
			for (int i = 0; i < 3; i++) {
				GameObject node = Scenes.Obj("Node" + i, particles.transform, typeof(MeshRenderer));
				node.renderer.material = new Material("TutorialParticle");
				node.transform.position = new Vector3(-60 + 60 * i, -270, -1);
			}

			GameObject arrows = Scenes.Obj("TutorialArrows", tutorial.transform, typeof(VD_HudTutorialArrow));
			arrows.transform.position = new Vector3(0, 0, Hud.Z);
			Hud.Marker(arrows.GetComponent<VD_HudTutorialArrow>(), "ArrowDown");
			Hud.Marker(arrows.GetComponent<VD_HudTutorialArrow>(), "ArrowLeft").transform.localRotation = Quaternion.Euler(0, 0, -90);

			foreach (string mouse in new[] { "MouseLeft", "MouseRight" }) {
				Hud.Textured<VD_HudElementTextured>(mouse, null, 0.5f, 0.5f, 64, 64).isTouchable = false;
			}

			GameObject text = Scenes.Obj("TutorialDoneText", null, typeof(MeshRenderer), typeof(TextMesh), typeof(VD_TextDisplay));
			text.transform.position = new Vector3(0, -150, -1);
			text.GetComponent<TextMesh>().text = "Well done!";
			tutorial.textToActivateWhenDone = text.GetComponent<VD_TextDisplay>();
		}

		/// <summary>
		/// The tutorial's step, as a debugger would read it.
		/// </summary>
		public static LogicState Step (VD_LogicTutorialColor tutorial) {
			return (LogicState) typeof(VD_Logic).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tutorial);
		}

		/// <summary>
		/// In a tutorial: its step, what of the darkness, spark, arrows and pointer shows and where (screen pixels), the
		/// marked ground and the text.
		/// </summary>
		public static IEnumerable<string> Describe () {
			VD_LogicTutorialColor tutorial = Object.FindObjectOfType(typeof(VD_LogicTutorialColor)) as VD_LogicTutorialColor;
			if (tutorial == null || !tutorial.IsInitialized()) yield break;
			VD_HudManager hud = Object.FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
			List<string> parts = new List<string> { "tutorial " + Step(tutorial) };
			foreach (string name in new[] { "HudFocusPointDarkness", "HudFocusPointLightSpark", "MouseLeft", "MouseRight" }) {
				VD_HudElement element = hud.GetHudElement(name);
				string mesh = element.GetComponent<MeshFilter>().sharedMesh.name;
				if (element.renderer.enabled) parts.Add(name + (mesh != name ? " " + mesh : "") + " alpha " + element.renderer.material.color.a.ToString("0.00") + " at " + Pixels(hud.GetHudCamera().camera, element.transform.position));
			}
			foreach (Transform arrow in tutorial.GetComponentInChildren<VD_HudTutorialArrow>().transform) {
				if (arrow.renderer.enabled) parts.Add(arrow.name + " at " + Pixels(hud.GetHudCamera().camera, arrow.position));
			}
			VD_TutorialParticles particles = tutorial.GetComponentInChildren<VD_TutorialParticles>();
			if (particles.transform.GetChild(0).renderer.enabled) parts.Add("particles, creator at " + Pixels(Camera.main, particles.GetCurrentCreator()));
			if (tutorial.textToActivateWhenDone.renderer.enabled) parts.Add("text \"" + tutorial.textToActivateWhenDone.GetComponent<TextMesh>().text + "\"");
			yield return "  " + string.Join(" | ", parts);
		}

		static string Pixels (Camera camera, Vector3 position) {
			Vector3 p = camera.WorldToScreenPoint(position);
			return "(" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")";
		}
	}
}
