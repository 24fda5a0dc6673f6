using UnityEngine;
using Xunit;

public class PlayTests {

	VD_GameWorldManager world;

	// The first level, with the fade of its start over.
	void Level (params GameEvent[] events) {
		TestGame.Boot("World00-Level01");
		world = TestGame.Manager<VD_GameWorldManager>();
		foreach (GameEvent e in events) world.SetGameEventHappened(e);
		TestGame.Run("frames 40");
	}

	Vector3 Hero () {
		return world.GetBornPosition();
	}

	[Fact]
	public void HeroWalksToTheNextScreenAndRespawnsAtTheCheckpointItTouched () {
		Level();
		Assert.Equal(new Vector3(-300, -224, -6.5f), Hero());
		TestGame.Run("hold right 200", "frames 30");
		Assert.Equal(700, Hero().x, 1);
		Assert.Equal(1, world.GetCurrentScreenNumber());
		Assert.Equal(1024, Camera.main.transform.position.x, 1);
		Assert.Equal("CheckPoint", world.GetCurrentCheckPoint().name);

		TestGame.Run("hold left 60", "key esc", "click HudPauseResetLevel", "click ConfirmResetLevelYes", "frames 60");
		Assert.Equal(GameState.Playing, TestGame.State());
		Assert.Equal(new Vector3(700, -224, -6.5f), Hero());
	}

	[Fact]
	public void EscapePausesTheHeroAndItsSoundsUntilResumed () {
		Level();
		TestGame.Run("key space", "frames 2");
		AudioSource jump = world.GetBorn().GetComponent<AudioSource>();
		Assert.True(jump.isPlaying);
		Input.PressKey(KeyCode.RightArrow);
		TestGame.Run("key esc");
		Vector3 paused = Hero();
		TestGame.Run("frames 30");
		Assert.Equal(GameState.PauseMainMenu, TestGame.State());
		Assert.Equal(paused, Hero());
		Assert.True(jump.isPaused);

		TestGame.Run("click HudPauseResumeGame", "frames 10");
		Assert.Equal(GameState.Playing, TestGame.State());
		Assert.True(jump.isPlaying);
		Assert.True(Hero().x > paused.x);
	}

	[Fact]
	public void GodModeTriplesTheSpeedAndAddsThePaletteAndTeleportGoesToTheNextScreen () {
		Level();
		world.SetGodMode(true);
		TestGame.Run("hold right 20");
		Assert.Equal(-300 + 900 * 20 / 60f, Hero().x, 1);
		Assert.True(TestGame.OnHud("HudTerrainPainter"));
		Assert.True(TestGame.OnHud("HudPalette"));

		world.TeleportToNextScreen();
		TestGame.Run("frames 1");
		Assert.Equal(1, world.GetCurrentScreenNumber());
		Assert.Equal(1024, Hero().x, 1);
		Assert.Equal(1024, Camera.main.transform.position.x, 1);
	}
}
