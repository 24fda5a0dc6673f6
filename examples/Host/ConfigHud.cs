/*
 * Builds the Settings controls row, the first-time controls screen and the Quality screen under
 * the HUD camera passed to Build. Build keeps that camera in root for every helper, so it must run
 * before anything else here, and Quality runs only from it. Elements come from three factories,
 * Controls, WithText and Toggle, each built on Hud.Textured, and Build sets by hand the links that
 * lead out of each group afterwards. Describe reads the same settings back from the live managers
 * for the state print.
 */
using System.Globalization;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The controls and quality objects: the Settings screen's controls buttons, mouse slider and quality button, the
	/// first-time controls screen, and the Quality screen (its four toggles bound to the world's settings, the resolution browser and the back buttons).
	/// </summary>
	public static class ConfigHud {

		// The HUD camera the elements are built under.
		static Transform root;

		public static void Build (Transform hud) {
			root = hud;
			VD_HudButtonSelectControls accelerometer = Controls("ControlsButtonAccelerometer", HudMode.Accelerometer, 0.4f, 0.1f);
			VD_HudButtonSelectControls twoFingers = Controls("ControlsButtonTwoFingers", HudMode.TwoFingers, 0.55f, 0.1f);
			VD_HudSlidingBarMouseSensibility mouse = Hud.Textured<VD_HudSlidingBarMouseSensibility>("SettingsHudSlidingBarMouseSensibility", root, 0.45f, 0.19f, 256, 12);
			Hud.Marker(mouse, "HudSlidingBarValue");
			mouse.NotSelectedBall = new Mesh("Ball", 24, 24);
			mouse.SelectedBall = new Mesh("BallSelected", 24, 24);
			VD_HudQualitySettingsButton quality = WithText<VD_HudQualitySettingsButton>("QualitySettingsButton", 0.85f, 0.08f);
			Hud.Row(accelerometer, twoFingers, quality);
			// Up from any of the three bottom buttons reaches the slider, but down from the slider
			// always lands on the accelerometer button, whichever one the player came from.
			accelerometer.mUpHudElement = twoFingers.mUpHudElement = quality.mUpHudElement = mouse;
			mouse.mDownHudElement = accelerometer;
			// The Settings back button is looked up by name, so it must already exist;
			// GameObject.Find gives null otherwise.
			GameObject.Find("SettingsBackToMainMenu").GetComponent<VD_HudElement>().mRightHudElement = accelerometer;

			// The first-time pair switches between themselves, not the Settings pair.
			VD_HudButtonSelectControls firstAccelerometer = Controls("ControlsButtonAccelerometerFirstTime", HudMode.Accelerometer, 0.4f, 0.5f);
			VD_HudButtonSelectControls firstTwoFingers = Controls("ControlsButtonTwoFingersFirstTime", HudMode.TwoFingers, 0.6f, 0.5f);
			firstAccelerometer.accelerometerToggle = firstTwoFingers.accelerometerToggle = firstAccelerometer;
			firstAccelerometer.twoFingersToggle = firstTwoFingers.twoFingersToggle = firstTwoFingers;
			Hud.Label("ControlsLabelFirstTime", root, 0.5f, 0.7f);
			VD_HudMenuButtonOnlyText confirm = Hud.Text<VD_HudMenuButtonOnlyText>("ConfirmSelectControlsFirstTime", root, 0.5f, 0.3f);
			confirm.gameStateWhenPressed = GameState.MainMenu;
			Hud.Row(firstAccelerometer, firstTwoFingers);
			// Down from either first-time button reaches confirm; up from confirm always returns
			// to the accelerometer one.
			firstAccelerometer.mDownHudElement = firstTwoFingers.mDownHudElement = confirm;
			confirm.mUpHudElement = firstAccelerometer;

			Quality();
		}

		/// <summary>
		/// The four toggles are stacked 0.08 apart, from 0.68 down to 0.44, all at x 0.5.
		/// </summary>
		static void Quality () {
			Hud.Label("QualitySettingsLabel", root, 0.5f, 0.82f);
			VD_HudAutoQuality auto = Toggle<VD_HudAutoQuality>("AutoQuality", 0.68f);
			VD_HudVSync vSync = Toggle<VD_HudVSync>("VSync", 0.6f);
			VD_HudHDTextures hd = Toggle<VD_HudHDTextures>("HDTextures", 0.52f);
			VD_HudRenderToTexturePaintings paintings = Toggle<VD_HudRenderToTexturePaintings>("RenderToTexturePaintings", 0.44f);

			// The resolution label shows what VD_HudScreenResolutionApply writes on it, not a text of the pack.
			VD_HudButtonWithText display = Hud.Textured<VD_HudButtonWithText>("DisplayLabel", root, 0.5f, 0.32f, 192, 40);
			Hud.Label(display.transform, "");
			// The readout takes no touches and is left out of the Column and Row links below.
			display.isTouchable = false;
			VD_HudScreenResolutionButton left = Hud.Textured<VD_HudScreenResolutionButton>("ScreenResolutionLeft", root, 0.35f, 0.32f, 48, 48);
			left.Left = true;
			VD_HudScreenResolutionButton right = Hud.Textured<VD_HudScreenResolutionButton>("ScreenResolutionRight", root, 0.65f, 0.32f, 48, 48);
			VD_HudScreenResolutionApply apply = WithText<VD_HudScreenResolutionApply>("ApplyResolution", 0.5f, 0.22f);

			// Both back buttons share one spot and differ only in their state, SettingsMenu or
			// PauseSettingsMenu; neither is linked to a neighbour.
			Hud.Textured<VD_HudMenuMinigameButton>("QualitySettingsBackToSettings", root, 0.1f, 0.08f, 64, 64).gameStateWhenPressed = GameState.SettingsMenu;
			Hud.Textured<VD_HudMenuMinigameButton>("PauseQualityOptionsBackToPauseSettings", root, 0.1f, 0.08f, 64, 64).gameStateWhenPressed = GameState.PauseSettingsMenu;

			// The column ends at the left arrow, and the right arrow joins only through the row
			// with it; down from either arrow goes to apply, and up from apply goes to left.
			Hud.Column(auto, vSync, hd, paintings, left);
			Hud.Row(left, right);
			left.mDownHudElement = right.mDownHudElement = apply;
			apply.mUpHudElement = left;
		}

		/// <summary>
		/// Makes a 96 by 64 button for one controls mode, with a child sprite named after it plus
		/// Sprite (e.g. ControlsButtonTwoFingersSprite). The zero local position centres the sprite
		/// on the button, and the sprite gets its own material of that name and a single Idle
		/// animation.
		/// </summary>
		static VD_HudButtonSelectControls Controls (string name, HudMode mode, float x, float y) {
			VD_HudButtonSelectControls button = Hud.Textured<VD_HudButtonSelectControls>(name, root, x, y, 96, 64);
			button.hudMode = mode;
			GameObject sprite = Scenes.Obj(name + "Sprite", button.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(PackedSprite), typeof(VD_GraphicsSprite));
			sprite.transform.localPosition = Vector3.zero;
			sprite.renderer.sharedMaterial = new Material(name + "Sprite");
			PackedSprite packed = sprite.GetComponent<PackedSprite>();
			packed.width = 96;
			packed.height = 64;
			packed.animations = new[] { new UVAnimation("Idle", 8, 10, -1) };
			return button;
		}

		/// <summary>
		/// A button whose label is a text of the Menu pack (its name is the text's id), loaded by the VD_HudText beside it.
		/// </summary>
		static T WithText<T> (string name, float x, float y) where T : VD_HudButtonWithText {
			T button = Hud.Textured<T>(name, root, x, y, 192, 40);
			Hud.Label(button.transform, "");
			// The label child starts empty; the VD_HudText goes on the button's own object and has
			// isTouchable turned off.
			VD_HudText label = button.gameObject.AddComponent<VD_HudText>();
			label.textID = name;
			label.useCustomTextPack = true;
			label.textPackID = "Menu";
			label.isTouchable = false;
			return button;
		}

		static T Toggle<T> (string name, float y) where T : VD_HudOnOffToggle {
			T toggle = WithText<T>(name, 0.5f, y);
			// One mesh serves the normal, touched and selected states when on, and another when
			// off, so touching or selecting leaves the look unchanged; for VSync they are
			// VSync-on, VSync-off and VSync-disabled.
			toggle.normalMeshOn = toggle.touchedMeshOn = toggle.selectedMeshOn = new Mesh(name + "-on", 192, 40);
			toggle.normalMeshOff = toggle.touchedMeshOff = toggle.selectedMeshOff = new Mesh(name + "-off", 192, 40);
			toggle.disabledMesh = new Mesh(name + "-disabled", 192, 40);
			return toggle;
		}

		/// <summary>
		/// Controls and quality for the host's state print.
		/// </summary>
		public static string[] Describe () {
			VD_GameWorldManager world = Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
			VD_HudManager hud = Object.FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
			VD_InputManager input = Object.FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
			VD_GameCamera camera = Object.FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
			// Any missing manager yields an empty array, so the print gets no config line.
			if (world == null || hud == null || input == null || camera == null)
				return new string[0];
			// The invariant culture keeps a dot in the mouse speed, so 1.5 prints as 1.50; the
			// screen reads 1024 x 768, with the word fullscreen appended when it is set.
			return new[] { string.Format(CultureInfo.InvariantCulture, "  config: controls {0} | mouse speed {1:0.00} | screen {2} x {3}{4} | quality {5} | paintings {6} (mask {7}) | HD {8} | VSync {9} | auto {10}",
				hud.GetHudMode(), input.GetMouseSpeed(), Screen.width, Screen.height, Screen.fullScreen ? " fullscreen" : "", QualitySettings.GetQualityLevel(),
				world.GetRenderToTexturePaintingsActive() ? "on" : "off", camera.camera.cullingMask, On(world.GetHDTexturesActive()), On(world.GetVSyncActive()), On(world.GetAutoQualityActive())) };
		}

		static string On (bool on) {
			return on ? "on" : "off";
		}
	}
}
