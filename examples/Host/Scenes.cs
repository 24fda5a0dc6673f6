/*
 * Builds the shared manager prefabs and registers each scene's builder with the engine by name.
 * RegisterAll runs Prefabs.Create first, so the static prefab fields are set before any builder
 * runs; each builder then calls Loader, which copies those fields into the scene's VD_LevelLoader.
 * Most managers are plain one-component prefabs. The game world manager and game camera are built
 * by hand so PlayPrefabs, SettingsHud and the HUD builder can add to them before or after
 * MakePrefab.
 */
using System;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The game's scenes, built the way the editor would have saved them: one line an object where possible.
	/// Unity serializes public arrays as empty ones, so the builders never leave one null.
	/// </summary>
	public static class Scenes {

		public static void RegisterAll () {
			// Must come first: TutorialScene.Register reaches into Prefabs.GameCamera's HUD
			// children, and every Loader call reads the Prefabs fields.
			Prefabs.Create();
			Engine.RegisterScene("Menu", MenuScene.Build);
			ExtrasScene.Register();
			// This scene has no builder of its own. It is only a bootstrap that starts in the
			// AddsScreen state with level 0 and the Menu song.
			Engine.RegisterScene("AddsScreen", () => Loader(GameState.AddsScreen, 0, "Menu"));
			FlowScene.Register();
			LevelScene.Register();
			TutorialScene.Register();
		}

		/// <summary>
		/// A scene object with the given components.
		/// </summary>
		public static GameObject Obj (string name, Transform parent, params Type[] components) {
			GameObject go = new GameObject(name, components);
			// A null parent leaves the object at the scene root.
			if (parent != null) go.transform.parent = parent;
			return go;
		}

		/// <summary>
		/// The bootstrap every scene holds, pointing at the shared manager prefabs.
		/// </summary>
		public static VD_LevelLoader Loader (GameState startingGameState, int levelNumber, string song) {
			// A fresh root object for each call, so every scene that calls this gets its own
			// loader.
			VD_LevelLoader loader = Obj("LevelLoader", null).AddComponent<VD_LevelLoader>();
			loader.startingGameState = startingGameState;
			loader.levelNumber = levelNumber;
			loader.song = song;
			loader.levelPrefabs = new UnityEngine.Object[0];
			loader.levelDisabledTerrainConnectionsA = new VD_Terrain[0];
			loader.levelDisabledTerrainConnectionsB = new VD_Terrain[0];
			// If Prefabs.Create has not run yet, these references are copied as null.
			loader.inputManagerPrefab = Prefabs.InputManager;
			loader.gameCameraPrefab = Prefabs.GameCamera;
			loader.screenManagerPrefab = Prefabs.ScreenManager;
			loader.menuManagerPrefab = Prefabs.MenuManager;
			loader.hudManagerPrefab = Prefabs.HudManager;
			loader.brushManagerPrefab = Prefabs.BrushManager;
			loader.physicsManagerPrefab = Prefabs.PhysicsManager;
			loader.textManagerPrefab = Prefabs.TextManager;
			loader.gameWorldManagerPrefab = Prefabs.GameWorldManager;
			loader.profileManagerPrefab = Prefabs.ProfileManager;
			loader.audioManagerPrefab = Prefabs.AudioManager;
			loader.inAppPurchaseManagerPrefab = Prefabs.InAppPurchaseManager;
			loader.socialNetworkManagerPrefab = Prefabs.SocialNetworkManager;
			loader.addsManagerPrefab = Prefabs.AddsManager;
			loader.spriteAnimationPumpPrefab = Prefabs.SpriteAnimationPump;
			loader.profilerPrefab = Prefabs.Profiler;
			return loader;
		}
	}

	/// <summary>
	/// The shared prefabs, made once: templates that nothing finds until the level loader instantiates them.
	/// </summary>
	public static class Prefabs {

		public static GameObject InputManager, GameCamera, ScreenManager, MenuManager, HudManager, BrushManager,
			PhysicsManager, TextManager, GameWorldManager, ProfileManager, AudioManager, InAppPurchaseManager,
			SocialNetworkManager, AddsManager, SpriteAnimationPump, Profiler;

		public static void Create () {
			InputManager = Manager<VD_InputManager>("InputManager");
			ScreenManager = Manager<VD_ScreenManager>("ScreenManager");
			MenuManager = Manager<VD_MenuManager>("MenuManager");
			HudManager = Manager<VD_HudManager>("HudManager");
			BrushManager = Manager<VD_BrushManager>("BrushManager");
			PhysicsManager = Manager<VD_PhysicsManager>("PhysicsManager");
			TextManager = Manager<VD_TextManager>("TextManager");
			// Fills the text manager's fonts and voice prefab right after it is made, before
			// anything else uses the template.
			TextPrefabs.Fill(TextManager);
			ProfileManager = Manager<VD_ProfileManager>("ProfileManager");
			AudioManager = Manager<VD_AudioManager>("AudioManager");
			InAppPurchaseManager = Manager<VD_InAppPurchaseManager>("InAppPurchaseManager");
			SocialNetworkManager = Manager<VD_SocialNetworkManager>("SocialNetworkManager");
			AddsManager = Manager<VD_AddsManager>("AddsManager");
			SpriteAnimationPump = Manager<SpriteAnimationPump>("SpriteAnimationPump");
			Profiler = Manager<VD_Profiler>("Profiler");

			// Built by hand rather than with Manager so it gets the GameColors child and empty
			// arrays first. PlayPrefabs.Create later replaces commonPrefabs and sets the particle
			// prefabs on this same object.
			GameWorldManager = new GameObject("GameWorldManager", typeof(VD_GameWorldManager));
			VD_GameWorldManager world = GameWorldManager.GetComponent<VD_GameWorldManager>();
			world.commonPrefabs = new UnityEngine.Object[0];
			world.levelNumbers = new int[0];
			world.levelNames = new string[0];
			world.demoLevels = new int[0];
			Obj("GameColors", GameWorldManager.transform, typeof(VD_GameColors));
			Engine.MakePrefab(GameWorldManager);

			GameCamera = new GameObject("GameCamera", typeof(Camera), typeof(VD_GameCamera));
			// Render-to-texture paintings (PlayPrefabs adds them): layers 17 and 18 reach the screen through them, not the main mask.
			GameCamera.camera.cullingMask = ~(3 << 17);
			// The returned HUD root is where PlayPrefabs and SettingsHud hang their elements, so
			// both must run before the camera becomes a prefab.
			Transform hud = Hud.BuildHud(GameCamera.transform);
			PlayPrefabs.Create(hud);
			SettingsHud.Build(hud);
			Engine.MakePrefab(GameCamera);
			AudioHud.FillPrefabs();
		}

		/// <summary>
		/// A local forwarder to Scenes.Obj for the child objects built here.
		/// </summary>
		static GameObject Obj (string name, Transform parent, params Type[] components) {
			return Scenes.Obj(name, parent, components);
		}

		static GameObject Manager<T> (string name) where T : Component {
			// One object holding a single component of type T, made a prefab and returned.
			return Engine.MakePrefab(new GameObject(name, typeof(T)));
		}
	}
}
