using UnityEngine;
using Xunit;

public class ConfigTests {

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
		Assert.Equal(1920 * 768 / 1080f, config.GetGameSize().x, 3);
		Assert.Equal(0, config.GetBlackBorderX());
		Assert.Equal(384, gameCamera.orthographicSize);

		// The screen manager's flag counts from the next UpdateResolution, as the level loader runs it.
		screenManager.usingBlackBorders = true;
		config.UpdateResolution();
		Assert.Equal(new[] { 1024f, 768f, 240f, 0f, 1440f }, new[] { config.GetGameSize().x, config.GetGameSize().y, config.GetBlackBorderX(), config.GetBlackBorderY(), config.GetScreenWithoutBordersWidth() });

		Screen.SetResolution(1280, 1024, false);
		config.UpdateResolution();
		Assert.Equal(new[] { 1024f, 0f, 32f, 960f }, new[] { config.GetGameSize().x, config.GetBlackBorderX(), config.GetBlackBorderY(), config.GetScreenWithoutBordersHeight() });
	}
}
