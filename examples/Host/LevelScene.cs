using System.Collections.Generic;
using UnityEngine;

namespace Host {

	/// <summary>
	/// Level scenes: a VD_LevelLoader in Playing and the objects a level holds, laid out on two screens side by side.
	/// </summary>
	public static class LevelScene {

		public static void Register () {
			Engine.RegisterScene("World00-Level01", () => Build("World00-Level01", 1, "World01-Level01"));
			Engine.RegisterScene("World01-Level01", () => Build("World01-Level01", 101, "Menu"));
			// Past the yellow tutorial: the profile has every colour here.
			Engine.RegisterScene("World05-Level03", () => Build("World05-Level03", 503, "Menu"));
		}

		/// <summary>
		/// Ground under both screens (its top at y -256), a checkpoint on each (the second wipes the paint), the level end near the right edge, an
		/// auto paint and a wire with an energy generator and receiver at its ends on the first screen, a background
		/// over the ground on the second, a block that only the challenge mode shows, the cursor and the brushes.
		/// </summary>
		public static VD_LevelLoader Build (string name, int levelNumber, string nextLevel) {
			VD_LevelLoader loader = Scenes.Loader(GameState.Playing, levelNumber, name);
			GameObject screens = Scenes.Obj("Screens", null);
			Place(Scenes.Obj("Screen00", screens.transform), 0, 0);
			Place(Scenes.Obj("Screen01", screens.transform), 1024, 0);

			Terrain("Ground", 512, -320, 2048, 128);
			Terrain("Wire", 0, -100, 400, 32);
			Terrain("AutoPaint", -350, 50, 128, 32).autoPaintColor = TerrainColor.Green;
			Terrain("Background", 1100, -200, 200, 300).isBackground = true;
			VD_GameObjectLevelFlags flags = Terrain("ChallengeBlock", 400, -150, 64, 64).gameObject.AddComponent<VD_GameObjectLevelFlags>();
			flags.disabledLevelFlags = new[] { LevelFlags.Normal };
			flags.disabledUnlessEventHappened = flags.disabledIfEventHappened = new GameEvent[0];

			Place(Scenes.Obj("StartCheckPoint", null, typeof(VD_LogicCheckPoint)), -300, -224).GetComponent<VD_LogicCheckPoint>().startingCheckPoint = true;
			GameObject checkPoint = Place(Scenes.Obj("CheckPoint", null, typeof(VD_LogicCheckPoint)), 700, -224);
			checkPoint.GetComponent<VD_LogicCheckPoint>().removeAllPaintings = true;
			PlayPrefabs.Sound(checkPoint, "CheckPoint");
			Place(Scenes.Obj("LevelEnd", null, typeof(VD_LogicChangeLevel)), 1300, -224).GetComponent<VD_LogicChangeLevel>().nextLevel = nextLevel;
			Place(Scenes.Obj("Generator", null, typeof(VD_EnergyGenerator)), -184, -68);
			PlayPrefabs.Sound(Place(Scenes.Obj("Receiver", null, typeof(VD_EnergyReciever)), 184, -68), "ElectricityCut");

			VD_LevelBrushes brushes = Scenes.Obj("LevelBrushes", null, typeof(VD_LevelBrushes)).GetComponent<VD_LevelBrushes>();
			brushes.textureBlue = brushes.textureGreen = brushes.textureBrown = brushes.textureRed = brushes.textureYellow = new Texture2D(64, 64);

			GameObject cursor = Scenes.Obj("Cursor", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(PackedSprite), typeof(VD_GraphicsSprite), typeof(VD_LogicCursor));
			cursor.renderer.material = new Material("Cursor");
			cursor.transform.position = new Vector3(0, 0, -8);
			cursor.GetComponent<PackedSprite>().animations = System.Array.ConvertAll(new[] { "Idle", "IdleStart", "Click", "EraseStart", "EraseLoop", "NoPaintLeftStart", "NoPaintLeftLoop" }, a => new UVAnimation(a, 3, 15, a.EndsWith("Loop") || a == "Idle" ? -1 : 0));
			cursor.GetComponent<VD_LogicCursor>().cursorParticlesMaterial = new Material("CursorParticles");
			return loader;
		}

		static GameObject Place (GameObject go, float x, float y) {
			go.transform.position = new Vector3(x, y, 0);
			return go;
		}

		static VD_Terrain Terrain (string name, float x, float y, float width, float height) {
			GameObject go = Place(Scenes.Obj(name, null, typeof(MeshRenderer), typeof(VD_Terrain)), x, y);
			go.renderer.material = new Material(name);
			VD_Terrain terrain = go.GetComponent<VD_Terrain>();
			terrain.size = new Vector2(width, height);
			return terrain;
		}

		/// <summary>
		/// In a level: the hero, its screen and checkpoint, the brush, the paint on each terrain, the cursor and the
		/// receivers.
		/// </summary>
		public static IEnumerable<string> Describe () {
			VD_GameWorldManager world = Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
			if (world == null || world.isMenuMode || world.GetBorn() == null) yield break;
			VD_BrushManager brush = Object.FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
			VD_LogicCheckPoint checkPoint = world.GetCurrentCheckPoint();
			yield return "  hero " + world.GetBornType() + " " + world.GetBornPosition() + (world.GetBorn().GetBornPhysics().IsGrounded() ? " grounded" : " in the air")
				+ " | screen " + world.GetCurrentScreenNumber() + " camera " + Camera.main.transform.position + " | checkpoint " + (checkPoint != null ? checkPoint.name : "none")
				+ " | brush " + brush.GetSelectedBrushTerrainColor() + (brush.IsPainting() ? " painting" : "") + (world.IsPaused() ? " | paused" : "");
			foreach (Object o in Object.FindObjectsOfType(typeof(VD_Terrain))) {
				VD_Terrain terrain = (VD_Terrain) o;
				List<string> paint = new List<string>();
				for (TerrainColor c = TerrainColor.Blue; c < TerrainColor.NonTraspasableNonPaintable; c++) {
					if (terrain.GetPaintings(c).Count > 0) paint.Add(c + " x" + terrain.GetPaintings(c).Count);
				}
				if (paint.Count > 0) yield return "  paint " + terrain.name + ": " + string.Join(", ", paint);
			}
			// The trail: the cursor particles playing.
			int trail = 0;
			foreach (Object o in Object.FindObjectsOfType(typeof(VD_LogicParticle))) {
				if (o.name.StartsWith("CursorParticle") && ((VD_LogicParticle) o).IsActive()) trail++;
			}
			foreach (Object o in Object.FindObjectsOfType(typeof(VD_LogicCursor))) {
				VD_GraphicsSprite sprite = ((VD_LogicCursor) o).GetComponent<VD_GraphicsSprite>();
				yield return "  cursor " + (sprite.renderer.enabled ? sprite.GetCurrentAnimation() : "hidden") + " | trail " + trail;
			}
			foreach (Object o in Object.FindObjectsOfType(typeof(VD_EnergyReciever))) {
				yield return "  " + o.name + (((VD_EnergyReciever) o).IsPowered() ? " powered" : " not powered");
			}
		}
	}
}
