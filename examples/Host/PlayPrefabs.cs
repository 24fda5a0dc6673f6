using UnityEngine;

namespace Host {

	/// <summary>
	/// The gameplay part of the shared prefabs: the heroes, particles for the world manager's pools, the game
	/// camera's paintings objects, and the palette and pause HUD elements under the HUD camera.
	/// </summary>
	public static class PlayPrefabs {

		public static void Create (Transform hud) {
			VD_GameWorldManager world = Prefabs.GameWorldManager.GetComponent<VD_GameWorldManager>();
			world.commonPrefabs = new Object[] { Hero("Born", new Vector2(48, 64), 300), Hero("BabyBorn", new Vector2(32, 40), 240) };
			// The cursor shows its states instead of hiding.
			world.hideCursor = false;
			world.iceParticlePrefab = Particle("IceParticle");
			world.bounceParticlePrefab = Particle("BounceParticle");
			world.stickedStartParticlePrefab = Particle("StickedParticle");
			world.fireParticlePrefab = Particle("FireParticle");
			world.sparkParticlePrefab = Particle("SparkParticle");
			world.jumpParticlePrefab = Particle("JumpParticle");
			world.cursorParticlePrefab = Particle("CursorParticle");
			VD_BrushManager brush = Prefabs.BrushManager.GetComponent<VD_BrushManager>();
			brush.paintParticlePrefab = Particle("PaintParticle", "Black", "Blue", "Green", "Brown", "Red", "Yellow", "White");
			brush.stickedFloorParticlePrefab = Particle("StickedFloorParticle");

			// The render-to-texture paintings the game camera carries: the quad that shows them and their camera.
			Scenes.Obj("Paintings", Prefabs.GameCamera.transform, typeof(MeshRenderer)).renderer.sharedMaterial = new Material("Paintings");
			Scenes.Obj("PaintingsCamera", Prefabs.GameCamera.transform, typeof(Camera), typeof(VD_PaintingsCamera));

			PaletteHud(hud);
			PauseHud(hud);
		}

		/// <summary>
		/// Beside the palette (built with the HUD manager): the painter icon, a button a colour in TerrainColor order,
		/// and the warning that no paintings are left.
		/// </summary>
		static void PaletteHud (Transform root) {
			Hud.Textured<VD_HudElementTextured>("HudTerrainPainter", root, 0.22f, 0.25f, 48, 48).isTouchable = false;
			Hud.Textured<VD_HudElementTextured>("HudNoPaintingsLeft", root, 0.5f, 0.9f, 256, 48).isTouchable = false;
			string[] colors = { "HudBlack", "HudBlue", "HudGreen", "HudBrown", "HudRed", "HudYellow" };
			for (int i = 0; i < colors.Length; i++) {
				Hud.Textured<VD_HudColor>(colors[i], root, 0.3f + 0.07f * i, 0.12f, 48, 48).color = (TerrainColor) i;
			}
		}

		/// <summary>
		/// The pause menu, the way back to it from the Settings it opens, and its two confirmations (reset level, back to
		/// the main menu).
		/// </summary>
		static void PauseHud (Transform root) {
			Hud.Background<VD_HudElementTextured>("HudPauseBackground", root);
			VD_HudElement resume = Button("HudPauseResumeGame", root, 0.6f, GameState.Playing);
			VD_HudElement settings = Button("HudPauseSettingsMenu", root, 0.52f, GameState.PauseSettingsMenu);
			VD_HudElement reset = Button("HudPauseResetLevel", root, 0.44f, GameState.PauseConfirmResetLevel);
			VD_HudElement back = Button("HudPauseBackToMainMenu", root, 0.36f, GameState.PauseConfirmBackToMainMenu);
			VD_HudButtonSoundCheckbox sound = Hud.Textured<VD_HudButtonSoundCheckbox>("HudPauseSoundCheckbox", root, 0.1f, 0.1f, 48, 48);
			sound.normalMeshMUTE = sound.touchedMeshMUTE = sound.selectedMeshMUTE = new Mesh("SoundMuted", 48, 48);
			sound.normalMeshUNMUTE = sound.touchedMeshUNMUTE = sound.selectedMeshUNMUTE = new Mesh("SoundOn", 48, 48);
			Hud.Textured<VD_HudButtonWebLink>("HudPauseFullVersionButton", root, 0.7f, 0.1f, 128, 48).link = WebLinks.FullVersion;
			Hud.Textured<VD_HudButtonWebLink>("HudPauseSteamGreenlightButton", root, 0.85f, 0.1f, 128, 48).link = WebLinks.SteamGreenlight;
			Hud.Column(resume, settings, reset, back, sound);
			Hud.Textured<VD_HudMenuSettingsBackToMainMenu>("PauseSettingsBackToPauseMainMenu", root, 0.1f, 0.08f, 64, 64).gameStateWhenPressed = GameState.PauseMainMenu;

			VD_HudElement yes = Hud.Textured<VD_HudButtonResetLevelMinigame>("ConfirmResetLevelYes", root, 0.4f, 0.4f, 96, 48);
			Hud.Row(yes, Button("ConfirmResetLevelNo", root, 0.4f, GameState.PauseMainMenu));
			Button("ConfirmResetLevelNoFromHudPalette", root, 0.4f, GameState.Playing);
			Hud.Textured<VD_HudElementTextured>("ConfirmResetLevelIcon", root, 0.5f, 0.7f, 96, 96).isTouchable = false;
			Hud.Label("ConfirmResetLevelLabel", root, 0.5f, 0.55f);
			Hud.Label("ConfirmResetLevelLabelFromHudPalette", root, 0.5f, 0.55f);

			VD_HudMenuButtonOnlyTextLoadLevel toMenu = Hud.Text<VD_HudMenuButtonOnlyTextLoadLevel>("ConfirmBackToMainMenuYes", root, 0.4f, 0.4f);
			toMenu.LevelToLoad = "Menu";
			toMenu.mStateToLoad = GameState.MainMenu;
			Hud.Row(toMenu, Button("ConfirmBackToMainMenuNo", root, 0.4f, GameState.PauseMainMenu));
			Hud.Textured<VD_HudElementTextured>("ConfirmBackToMainMenuIcon", root, 0.5f, 0.7f, 96, 96).isTouchable = false;
			Hud.Label("ConfirmBackToMainMenuLabel", root, 0.5f, 0.55f);
		}

		// A text button to a game state; the No buttons sit right of their Yes.
		static VD_HudMenuButtonOnlyText Button (string name, Transform root, float y, GameState state) {
			VD_HudMenuButtonOnlyText button = Hud.Text<VD_HudMenuButtonOnlyText>(name, root, name.Contains("No") ? 0.6f : 0.5f, y);
			button.gameStateWhenPressed = state;
			return button;
		}

		/// <summary>
		/// A hero: the logic on the root, its body (BornPhysics), its sprite and the aura that trails it.
		/// </summary>
		static GameObject Hero (string name, Vector2 size, float speed) {
			GameObject root = Scenes.Obj(name, null, typeof(VD_LogicBorn));
			Sound(root, "Jump");
			VD_Physics body = Scenes.Obj("BornPhysics", root.transform, typeof(VD_Physics), typeof(VD_Logic)).GetComponent<VD_Physics>();
			body.size = size;
			body.maxVelocityDefault = new Vector2(speed, 1200);
			Sheets("BornSprite", root, typeof(VD_Logic), "Idle", "Walk");
			Sheets("BornAura", root, typeof(VD_LogicBornAura), "Idle");
			return Engine.MakePrefab(root);
		}

		// An AudioSource whose clip the game plays by name.
		public static void Sound (GameObject go, string clip) {
			go.AddComponent<AudioSource>().clip = new AudioClip(clip, 1);
		}

		/// <summary>
		/// A sprite whose looping animations are on one sheet (a PackedSprite child).
		/// </summary>
		static void Sheets (string name, GameObject parent, System.Type logic, params string[] animations) {
			GameObject go = Scenes.Obj(name, parent.transform, typeof(MeshRenderer), typeof(SuperSprite), typeof(VD_GraphicsSpriteWithMultipleAtlas), logic);
			go.GetComponent<SuperSprite>().animations = System.Array.ConvertAll(animations, a => new SuperSpriteAnim(a, "Sheet", a));
			GameObject sheet = Scenes.Obj("Sheet", go.transform, typeof(MeshRenderer), typeof(PackedSprite));
			sheet.renderer.material = new Material(name);
			sheet.GetComponent<PackedSprite>().animations = System.Array.ConvertAll(animations, a => new UVAnimation(a, 4, 10, -1));
		}

		/// <summary>
		/// A pooled particle: a 32x32 packed sprite that plays one of its animations once (a third of a second).
		/// </summary>
		static GameObject Particle (string name, params string[] animations) {
			if (animations.Length == 0) animations = new[] { "Play" };
			GameObject go = Scenes.Obj(name, null, typeof(MeshFilter), typeof(MeshRenderer), typeof(PackedSprite), typeof(VD_GraphicsSprite), typeof(VD_LogicParticle));
			PackedSprite sprite = go.GetComponent<PackedSprite>();
			sprite.width = sprite.height = 32;
			sprite.animations = System.Array.ConvertAll(animations, a => new UVAnimation(a, 5, 15, 0));
			VD_LogicParticle particle = go.GetComponent<VD_LogicParticle>();
			particle.particleAnimation = animations[0];
			particle.minScale = 0.5f;
			particle.maxScale = 3;
			return Engine.MakePrefab(go);
		}
	}
}
