using System;
using UnityEngine;

namespace Host {

	/// <summary>
	/// Builds HUD elements as the editor saved them, for the camera at the origin (the menus') or as children of the
	/// HUD camera: textured ones at a normalized position (a fraction of the game size from the centre; the game
	/// places them), text ones at their place in front of the camera. The helpers take x and y from 0 to 1 from the
	/// bottom-left corner. Meshes and materials are blank placeholders with a size.
	/// </summary>
	public static class Hud {

		public const float Z = -9;

		public static T Textured<T> (string name, Transform parent, float x, float y, float width, float height) where T : Component {
			GameObject go = Scenes.Obj(name, parent, typeof(MeshFilter), typeof(MeshRenderer));
			go.GetComponent<MeshFilter>().sharedMesh = new Mesh(name, width, height);
			go.renderer.sharedMaterial = new Material(name);
			go.transform.localPosition = new Vector3(x - 0.5f, y - 0.5f, Z);
			return go.AddComponent<T>();
		}

		/// <summary>
		/// A text element whose textID is its name, as the text packs expect.
		/// </summary>
		public static T Text<T> (string name, Transform parent, float x, float y) where T : VD_HudText {
			GameObject go = Scenes.Obj(name, parent);
			go.transform.localPosition = World(x, y);
			Label(go.transform, "");
			T element = go.AddComponent<T>();
			element.textID = name;
			// Every HUD text is in the Menu pack, which stays loaded in the levels too.
			element.useCustomTextPack = true;
			element.textPackID = "Menu";
			return element;
		}

		public static VD_HudText Label (string name, Transform parent, float x, float y) {
			VD_HudText label = Text<VD_HudText>(name, parent, x, y);
			label.isTouchable = false;
			return label;
		}

		/// <summary>
		/// The "AssociatedText" child that text elements and buttons with text write on.
		/// </summary>
		public static TextMesh Label (Transform parent, string text) {
			GameObject go = Scenes.Obj("AssociatedText", parent, typeof(MeshRenderer), typeof(TextMesh));
			go.transform.localPosition = Vector3.zero;
			go.renderer.sharedMaterial = new Material("Text");
			TextMesh textMesh = go.GetComponent<TextMesh>();
			textMesh.anchor = TextAnchor.MiddleCenter;
			textMesh.characterSize = 24;
			textMesh.text = text;
			return textMesh;
		}

		/// <summary>
		/// A child with its own renderer that an element shows or hides ("Selected", "NewContent").
		/// </summary>
		public static GameObject Marker (Component parent, string name) {
			GameObject go = Scenes.Obj(name, parent.transform, typeof(MeshFilter), typeof(MeshRenderer));
			go.GetComponent<MeshFilter>().sharedMesh = new Mesh(name, 16, 16);
			go.renderer.sharedMaterial = new Material(name);
			go.transform.localPosition = Vector3.zero;
			return go;
		}

		public static T Background<T> (string name, Transform parent) where T : VD_HudElement {
			T background = Textured<T>(name, parent, 0.5f, 0.5f, 1024, 768);
			background.transform.localPosition = new Vector3(0, 0, Z + 0.5f);
			background.isTouchable = false;
			return background;
		}

		/// <summary>
		/// The place in front of the camera of a point x, y of the screen.
		/// </summary>
		public static Vector3 World (float x, float y) {
			Vector2 gameSize = VD_ConfigurationManager.GetInstance().GetGameSize();
			return new Vector3((x - 0.5f) * gameSize.x, (y - 0.5f) * gameSize.y, Z);
		}

		/// <summary>
		/// Links the elements top to bottom for the up and down keys.
		/// </summary>
		public static void Column (params VD_HudElement[] elements) {
			for (int i = 1; i < elements.Length; i++) {
				elements[i - 1].mDownHudElement = elements[i];
				elements[i].mUpHudElement = elements[i - 1];
			}
		}

		public static void Row (params VD_HudElement[] elements) {
			for (int i = 1; i < elements.Length; i++) {
				elements[i - 1].mRightHudElement = elements[i];
				elements[i].mLeftHudElement = elements[i - 1];
			}
		}

		/// <summary>
		/// The HUD camera, a child of the game camera so the HUD stays in its view, and under it the HUD elements every
		/// scene shares, which live as long as the camera does.
		/// </summary>
		public static Transform BuildHud (Transform gameCamera) {
			Transform root = Scenes.Obj("HudCamera", gameCamera, typeof(Camera), typeof(VD_HudCamera)).transform;
			root.localPosition = Vector3.zero;

			// The loading overlay and its icons cover the screen without taking presses.
			Background<VD_HudLoading>("HudLoading", root).transform.localPosition = new Vector3(0, 0, Z - 1);
			Textured<VD_HudElementTextured>("HudLoadingBall", root, 0.9f, 0.1f, 48, 48).isTouchable = false;
			Textured<VD_HudElementTextured>("HudLoadingStars", root, 0.8f, 0.1f, 96, 48).isTouchable = false;
			VD_HudText perc = Label("HudLoaderLevelPerc", root, 0.9f, 0.05f);
			perc.doNotLoadText = true;
			Textured<VD_HudFocusPointLightSpark>("HudFocusPointLightSpark", root, 0.5f, 0.5f, 400, 400);
			Textured<VD_HudFocusPointDarkness>("HudFocusPointDarkness", root, 0.5f, 0.5f, 1100, 1100);
			Textured<VD_HudPalette>("HudPalette", root, 0.22f, 0.12f, 96, 96);
			return root;
		}
	}
}
