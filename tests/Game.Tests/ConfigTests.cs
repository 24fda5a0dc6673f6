/*
 * Exercises the settings screens and the quality logic: controls mode and mouse speed, resolution
 * choice, the paintings render-to-texture toggle, VSync, HD textures, auto quality, and
 * black-border letterboxing. Most tests boot the Menu scene, click through it with TestGame
 * commands and frame waits, and read the results back from the managers, Screen and
 * QualitySettings. The watchdog test feeds frame times straight into a VD_AutoQualityWatchdog. The
 * letterbox test builds its own small scene after Engine.Reset.
 */
using UnityEngine;
using Xunit;

public class ConfigTests {

	static VD_GameWorldManager World () {
		return TestGame.Manager<VD_GameWorldManager>();
	}

	/// <summary>
	/// Reads the material colour of the button's "Sprite" object; the selected controls mode is
	/// expected to show white.
	/// </summary>
	static Color SpriteColor (string button) {
		return GameObject.Find(button + "Sprite").renderer.material.color;
	}

	/// <summary>
	/// Opens the settings screen from a fresh Menu boot with Return and 120-frame waits; a non-null
	/// button name also opens that sub-screen.
	/// </summary>
	static void BootScreen (string button) {
		TestGame.Boot("Menu");
		TestGame.Run("key enter", "frames 120", "click SettingsButton", "frames 120");
		if (button != null)
			TestGame.Run("click " + button, "frames 120");
	}

	[Fact]
	public void PickingTheOtherControlsModeSetsItAndTheMouseSliderSetsTheSpeed () {
		BootScreen(null);
		Assert.Equal(HudMode.Accelerometer, TestGame.HudManager().GetHudMode());
		Assert.Equal(Color.white, SpriteColor("ControlsButtonAccelerometer"));

		TestGame.Run("click ControlsButtonTwoFingers");
		Assert.Equal(HudMode.TwoFingers, TestGame.HudManager().GetHudMode());
		Assert.Equal(Color.white, SpriteColor("ControlsButtonTwoFingers"));
		Assert.NotEqual(Color.white, SpriteColor("ControlsButtonAccelerometer"));

		// The bar spans x 332.8..588.8 at y 146 on screen: three quarters of it.
		TestGame.Run("mouse SettingsHudSlidingBarMouseSensibility", "press", "mouse 524.8 146", "release");
		// 524.8 - 332.8 = 192 pixels of 256, which gives a mouse speed of 0.75.
		Assert.Equal(0.75f, TestGame.Manager<VD_InputManager>().GetMouseSpeed(), 2);
	}

	[Fact]
	public void ResolutionArrowsWrapApplyAppliesAndThePaintingsToggleSwitchesTheCamera () {
		BootScreen("QualitySettingsButton");
		Assert.Equal(GameState.QualityOptions, TestGame.State());
		TestGame.Run("click ScreenResolutionRight", "click ScreenResolutionRight", "click ScreenResolutionRight");
		Assert.Equal("1920 x 1080", GameObject.Find("DisplayLabel").GetComponentInChildren<TextMesh>().text);
		TestGame.Run("click ScreenResolutionRight");
		// Three right clicks reach 1920 x 1080, and a fourth wraps back to 640 x 480, the first
		// entry, as the index 0 below confirms.
		Assert.Equal("640 x 480", GameObject.Find("DisplayLabel").GetComponentInChildren<TextMesh>().text);
		// Choosing a resolution leaves the screen at 1024 wide until Apply is clicked.
		Assert.Equal(1024, Screen.width);
		TestGame.Run("click ApplyResolution");
		Assert.Equal(new[] { 640, 480, 0 }, new[] { Screen.width, Screen.height, VD_ConfigurationManager.GetInstance().GetCurrentIndexResolution() });

		// Every level start turns the paintings off; the toggle turns them on and off again.
		VD_GameCamera camera = TestGame.Manager<VD_GameCamera>();
		TestGame.Run("click RenderToTexturePaintings");
		Assert.True(camera.transform.FindChild("Paintings").gameObject.active);
		// 3 << 17 sets bits 17 and 18 (393216), so while the paintings are on, the game camera is
		// expected to draw every layer but those two.
		Assert.Equal(~(3 << 17), camera.camera.cullingMask);
		TestGame.Run("click RenderToTexturePaintings");
		Assert.False(World().GetRenderToTexturePaintingsActive());
		Assert.False(camera.transform.FindChild("Paintings").gameObject.active);
		Assert.False(camera.transform.FindChild("PaintingsCamera").gameObject.active);
		// The prefab's mask with layers 17 and 18 added once.
		Assert.Equal(-1, camera.camera.cullingMask);

		TestGame.Run("click VSync", "click HDTextures", "click AutoQuality");
		// Each click turns its option off; with VSync and HD both off, the level is 3, matching
		// the quality-level test below.
		Assert.Equal(new object[] { 3, false, false, false }, new object[] { QualitySettings.GetQualityLevel(), World().GetHDTexturesActive(), World().GetVSyncActive(), World().GetAutoQualityActive() });
	}

	[Fact]
	public void AutoQualityTakesOneStepPerSlowStretchAndGivesBackOnlyWhatItTook () {
		TestGame.Boot("Menu");
		VD_GameWorldManager world = World();
		VD_AutoQualityWatchdog watchdog = new VD_AutoQualityWatchdog(world, TestGame.Manager<VD_GameCamera>());
		// Calls the watchdog once per simulated frame with a fixed frame time; UpdateWathdog is
		// the method's name as it stands.
		System.Action<float, int> watch = (frameTime, frames) => { for (int i = 0; i < frames; i++) watchdog.UpdateWathdog(frameTime); };
		Assert.False(world.GetRenderToTexturePaintingsActive());

		// 3 s at 8 fps each: HD textures go, then VSync; the paintings are off already.
		watch(0.125f, 24);
		Assert.Equal(new[] { false, true }, new[] { world.GetHDTexturesActive(), world.GetVSyncActive() });
		// The HD toggle opened now shows what the watchdog left.
		TestGame.HudManager().AddHudElement("HDTextures");
		Assert.False(GameObject.Find("HDTextures").GetComponent<VD_HudHDTextures>().IsOn());
		// 48 more frames of 0.125 s make 6 s of slow frames: VSync goes, and with nothing left to
		// lower, everything stays off.
		watch(0.125f, 48);
		Assert.Equal(new[] { false, false, false }, new[] { world.GetHDTexturesActive(), world.GetVSyncActive(), world.GetRenderToTexturePaintingsActive() });

		// Paused frames and 32 fps change nothing; 64 fps gives back VSync, then HD, never the paintings.
		watch(0, 100);
		// 96 frames of 1/32 s are 3 s at 32 fps.
		watch(1 / 32f, 96);
		Assert.False(world.GetVSyncActive());
		// 192 frames of 1/64 s make one 3 s fast stretch, which brings back only VSync, the last
		// thing taken.
		watch(1 / 64f, 192);
		Assert.Equal(new[] { false, true }, new[] { world.GetHDTexturesActive(), world.GetVSyncActive() });
		// 384 more fast frames (6 s) bring HD back, and the paintings stay off because the
		// watchdog never took them.
		watch(1 / 64f, 384);
		Assert.Equal(new[] { true, true, false }, new[] { world.GetHDTexturesActive(), world.GetVSyncActive(), world.GetRenderToTexturePaintingsActive() });

		world.DeactivateAutoQuality();
		watch(0.125f, 24);
		// With auto quality off, 3 s of slow frames leave HD on.
		Assert.True(world.GetHDTexturesActive());
	}

	[Fact]
	public void VSyncAndHDPickTheQualityLevelAndHDTheRenderTextureSize () {
		TestGame.Boot("Menu");
		VD_GameWorldManager world = World();
		Camera paintingsCamera = TestGame.Manager<VD_GameCamera>().transform.FindChild("PaintingsCamera").camera;
		Assert.Equal(new[] { 0, 2048 }, new[] { QualitySettings.GetQualityLevel(), paintingsCamera.targetTexture.width });
		world.DeactivateVSync();
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		world.DeactivateHDTextures();
		Assert.Equal(new[] { 3, 1024 }, new[] { QualitySettings.GetQualityLevel(), paintingsCamera.targetTexture.width });
		world.ActivateVSync();
		// The levels read as bits: VSync off adds 1 and HD off adds 2, so both on is 0, VSync off
		// is 1, both off is 3, and HD off alone is 2.
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void BlackBordersLetterboxTheBasicAspectEitherWay () {
		Engine.Reset();
		VD_ScreenManager screenManager = new GameObject("ScreenManager").AddComponent<VD_ScreenManager>();
		Camera gameCamera = new GameObject("GameCamera", typeof(Camera), typeof(VD_GameCamera)).camera;
		gameCamera.orthographicSize = 100;
		new GameObject("HudCamera", typeof(Camera), typeof(VD_HudCamera));
		VD_ConfigurationManager config = VD_ConfigurationManager.GetInstance();

		Screen.SetResolution(1920, 1080, false);
		config.UpdateResolution();
		// Without borders the game keeps 768 units of height and widens with the screen: 1920 *
		// 768 / 1080 ≈ 1365.33, with half the height, 384, as the camera size.
		Assert.Equal(1920 * 768 / 1080f, config.GetGameSize().x, 3);
		Assert.Equal(0, config.GetBlackBorderX());
		Assert.Equal(384, gameCamera.orthographicSize);

		// The screen manager's flag counts from the next UpdateResolution, as the level loader runs it.
		screenManager.usingBlackBorders = true;
		config.UpdateResolution();
		// The scale is 1080 / 768 = 1.40625, so the 1024-unit width takes 1440 pixels, leaving
		// (1920 - 1440) / 2 = 240 on each side.
		Assert.Equal(new[] { 1024f, 768f, 240f, 0f, 1440f }, new[] { config.GetGameSize().x, config.GetGameSize().y, config.GetBlackBorderX(), config.GetBlackBorderY(), config.GetScreenWithoutBordersWidth() });

		Screen.SetResolution(1280, 1024, false);
		config.UpdateResolution();
		// At 1280 x 1024 the width limits the picture: the scale is 1280 / 1024 = 1.25, so 768
		// units take 960 pixels, leaving (1024 - 960) / 2 = 32 above and below.
		Assert.Equal(new[] { 1024f, 0f, 32f, 960f }, new[] { config.GetGameSize().x, config.GetBlackBorderX(), config.GetBlackBorderY(), config.GetScreenWithoutBordersHeight() });
		screenManager.usingBlackBorders = false;
		// Turns the flag off and recomputes, so the configuration ends up unbordered.
		config.UpdateResolution();
	}
}
