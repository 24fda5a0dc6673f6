/*
 * Plays the first level through TestGame to check the hero's walk, screens and checkpoints,
 * pausing, form swaps, challenge mode, physics after a reset, particle pools, god mode and terrain
 * painting. Level boots the scene and keeps its world manager in a field that the other helpers
 * read, so every test calls it first. Movement comes from keys held for a counted number of
 * frames, and painting comes from mouse strokes in screen coordinates, checked against the terrain
 * colour at world points.
 */
using UnityEngine;
using Xunit;

public class PlayTests {

	/// <summary>
	/// Level sets this field for each test, and Hero, StartPaintParticle and the assertions read
	/// it.
	/// </summary>
	VD_GameWorldManager world;

	// The first level, with the fade of its start over. Given colours, it is entered again from the pause menu, so
	// the painter and its palette show.
	void Level (params GameEvent[] events) {
		TestGame.Boot("World00-Level01");
		world = TestGame.Manager<VD_GameWorldManager>();
		// Events are set after the boot, once this scene's world manager exists.
		foreach (GameEvent e in events) world.SetGameEventHappened(e);
		TestGame.Run("frames 40");
		if (events.Length > 0) TestGame.Run("key esc", "click HudPauseResumeGame", "frames 5");
	}

	Vector3 Hero () {
		return world.GetBornPosition();
	}

	[Fact]
	public void HeroWalksToTheNextScreenAndRespawnsAtTheCheckpointItTouched () {
		Level();
		// The hero starts at x -300 on screen 0.
		Assert.Equal(new Vector3(-300, -224, -6.5f), Hero());
		TestGame.Run("hold right 200", "frames 30");
		// Holding right for 200 frames takes the hero to x 700 on screen 1, and the camera moves a
		// whole screen width of 1024.
		Assert.Equal(700, Hero().x, 1);
		Assert.Equal(1, world.GetCurrentScreenNumber());
		Assert.Equal(1024, Camera.main.transform.position.x, 1);
		Assert.Equal("CheckPoint", world.GetCurrentCheckPoint().name);

		// Back over the start and on again: the checkpoint passed before is taken again.
		TestGame.Run("hold left 200", "hold right 200");
		// Walking left for 60 frames keeps the hero on screen 1, so the reset returns it to the
		// checkpoint at x 700.
		TestGame.Run("hold left 60", "key esc", "click HudPauseResetLevel", "click ConfirmResetLevelYes", "frames 60");
		Assert.Equal(GameState.Playing, TestGame.State());
		Assert.Equal(new Vector3(700, -224, -6.5f), Hero());

		// The level end loads the next level.
		TestGame.Run("hold right 150", "frames 120");
		Assert.Equal("World01-Level01", Application.loadedLevelName);
		Assert.Equal(GameState.Playing, TestGame.State());
	}

	[Fact]
	public void EscapePausesTheHeroAndItsSoundsUntilResumed () {
		Level();
		// Space starts the jump sound, and right stays held through the pause, so the hero moves
		// again only once play resumes.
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
	public void SwappingFormsKeepsThePlaceAndReusesTheSpareHero () {
		Level();
		VD_LogicBorn born = world.GetBorn();
		TestGame.Run("hold right 30");
		Vector3 at = Hero();
		world.SetBornType(BornType.BabyBorn);
		VD_LogicBorn baby = world.GetBorn();
		Assert.NotSame(born, baby);
		// The old form is deactivated rather than destroyed, and the new form takes its x and y;
		// the Vector2 casts leave z out of the comparison.
		Assert.False(born.gameObject.active);
		Assert.Equal((Vector2) at, (Vector2) Hero());

		world.SetBornType(BornType.Born);
		// Swapping back returns the very same objects each time.
		Assert.Same(born, world.GetBorn());
		world.SetBornType(BornType.BabyBorn);
		Assert.Same(baby, world.GetBorn());
		TestGame.Run("hold right 30");
		// 30 frames at 240 a second, with 60 frames to a second, move the hero 120 to the right.
		Assert.Equal(at.x + 240 * 30 / 60f, Hero().x, 1);
	}

	[Fact]
	public void TheChallengeSwitchReloadsTheLevelWithTheObjectsItsFlagsKeep () {
		Level();
		Assert.Null(GameObject.Find("ChallengeBlock"));
		// 120 frames cover the reload into challenge mode, after which the challenge block
		// appears.
		world.ActivateChangeMode();
		TestGame.Run("frames 120");
		Assert.True(world.IsChallengeModeActivated());
		Assert.Equal(GameState.Playing, TestGame.State());
		Assert.NotNull(GameObject.Find("ChallengeBlock"));
	}

	[Fact]
	public void PhysicsWaitsAFrameAfterAReset () {
		Level();
		VD_Physics body = world.GetBorn().GetBornPhysics();
		// The hero is placed above the ground at y 0, and one frame of physics starts its fall.
		body.SetPositionWithoutDetectingCollisions(new Vector3(-300, 0, 0));
		TestGame.Run("frames 1");
		Assert.True(Hero().y < 0);

		// After a reset the first frame runs no physics, so the hero holds y 0 and starts falling
		// only on the second frame.
		world.ResetAndReturnToLastCheckPoint(false);
		body.SetPositionWithoutDetectingCollisions(new Vector3(-300, 0, 0));
		TestGame.Run("frames 1");
		Assert.Equal(0, Hero().y);
		TestGame.Run("frames 1");
		Assert.True(Hero().y < 0);
	}

	[Fact]
	public void ParticlePoolsReuseFinishedParticlesAtTheirOwnSizeAndGrowWhenAllAreBusy () {
		Level();
		// The pool's starting size is counted from the scene, and filling it creates no new
		// objects.
		int pooled = PaintParticles().Length;
		VD_LogicParticle first = StartPaintParticle();
		for (int i = 1; i < pooled; i++) StartPaintParticle();
		Assert.Equal(pooled, PaintParticles().Length);
		// Starting one more particle than the pool holds adds exactly one object.
		StartPaintParticle();
		Assert.Equal(pooled + 1, PaintParticles().Length);

		// After 30 frames every paint particle has finished, and the next start reuses the first
		// particle without growing the pool; it still has its height of 32.
		TestGame.Run("frames 30");
		Assert.Equal(0, world.GetNumberOfPaintParticles());
		Assert.Same(first, StartPaintParticle());
		Assert.Equal(pooled + 1, PaintParticles().Length);
		Assert.Equal(32, first.GetComponent<PackedSprite>().height);
	}

	VD_LogicParticle StartPaintParticle () {
		return world.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, Vector3.zero, Quaternion.identity, 1, "Blue");
	}

	Object[] PaintParticles () {
		// Paint particles are picked out by the PaintParticle name prefix.
		return System.Array.FindAll(Object.FindObjectsOfType(typeof(VD_LogicParticle)), p => p.name.StartsWith("PaintParticle"));
	}

	[Fact]
	public void GodModeTriplesTheSpeedAndAddsThePaletteAndTeleportGoesToTheNextScreen () {
		Level();
		world.SetGodMode(true);
		TestGame.Run("hold right 20");
		// God mode moves at 900 a second, so 20 frames carry the hero from -300 by 300 to x 0.
		Assert.Equal(-300 + 900 * 20 / 60f, Hero().x, 1);
		Assert.True(TestGame.OnHud("HudTerrainPainter"));
		Assert.True(TestGame.OnHud("HudPalette"));

		// Teleport puts the hero at 1024, the next screen's start, and the camera follows within
		// one frame.
		world.TeleportToNextScreen();
		TestGame.Run("frames 1");
		Assert.Equal(1, world.GetCurrentScreenNumber());
		Assert.Equal(1024, Hero().x, 1);
		Assert.Equal(1024, Camera.main.transform.position.x, 1);
	}

	VD_Terrain Terrain (string name) {
		return GameObject.Find(name).GetComponent<VD_Terrain>();
	}

	// A stroke from one screen point to the other, one step a frame, with that mouse button held.
	void Stroke (int button, float x0, float y0, float x1, float y1, int steps) {
		// The mouse is moved before the press so the first pressed frame starts at the stroke's
		// start, and the loop covers both ends in steps + 1 positions.
		Input.SetMousePosition(x0, y0);
		TestGame.Run("frames 1");
		Input.PressMouse(button);
		for (int i = 0; i <= steps; i++) {
			// With 4 steps from x 380 to 420, the cursor visits x 380, 390, 400, 410 and 420.
			Input.SetMousePosition(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps);
			TestGame.Run("frames 1");
		}
		Input.ReleaseMouse(button);
		TestGame.Run("frames 1");
	}

	[Fact]
	public void HoldingTheMouseOverTerrainPaintsItAndTheEraserClearsIt () {
		Level(GameEvent.GetBlueColor);
		Assert.True(TestGame.OnHud("HudPalette"));
		// The idle cursor leaves its trail as it moves.
		for (int x = 300; x < 420; x += 10) TestGame.Run("mouse " + x + " 300");
		Assert.Contains(Object.FindObjectsOfType(typeof(VD_LogicParticle)), o => o.name.StartsWith("CursorParticle") && ((VD_LogicParticle) o).IsActive());
		Input.SetMousePosition(400, 100);
		// One frame after the press at screen (400, 100), the ground holds a single blue painting
		// and paint particles are live.
		TestGame.Run("frames 1", "press", "frames 1");
		Assert.True(TestGame.Manager<VD_BrushManager>().IsPainting());
		Assert.Single(Terrain("Ground").GetPaintings(TerrainColor.Blue));
		Assert.Equal(TerrainColor.Blue, Terrain("Ground").GetColorAt(new Vector3(-112, -284, 0)));
		Assert.True(world.GetNumberOfPaintParticles() > 0);
		TestGame.Run("release");

		// Button 1 erases, and the stroke across the painted point leaves the ground with no
		// paintings.
		Stroke(1, 380, 100, 420, 100, 4);
		Assert.Equal(0, Terrain("Ground").GetNumberOfPaintings());
	}

	[Fact]
	public void ABackgroundOnTheShownScreenRefusesColour () {
		Level(GameEvent.GetBlueColor);
		world.TeleportToNextScreen();
		TestGame.Run("frames 5");
		// After the teleport, screen x 588 falls on a background and paints nothing, while x 288
		// paints the ground at world (800, -300).
		Stroke(0, 588, 84, 598, 84, 1);
		Assert.Equal(0, Terrain("Ground").GetNumberOfPaintings());
		Stroke(0, 288, 84, 298, 84, 1);
		Assert.Equal(TerrainColor.Blue, Terrain("Ground").GetColorAt(new Vector3(800, -300, 0)));
	}

	[Fact]
	public void AnAutoPaintRefusesColourAndRepaintsWhatIsErased () {
		Level(GameEvent.GetBlueColor);
		VD_Quad onIt = new VD_Quad(new Vector3(-350, 50, 0), 64, 64);
		TerrainColor shown = TerrainColor.Blue;
		// CheckPaintingStuff refuses blue over the auto-paint area and reports green, the colour
		// it shows, through the ref argument.
		Assert.False(world.CheckPaintingStuff(TerrainColor.Blue, onIt, false, ref shown, false));
		Assert.Equal(TerrainColor.Green, shown);
		Stroke(0, 162, 434, 172, 434, 1);
		Assert.Equal(TerrainColor.Green, Terrain("AutoPaint").GetColorAt(new Vector3(-350, 50, 0)));

		shown = TerrainColor.Black;
		// Black is accepted there, yet painting black still leaves the auto-paint green.
		Assert.True(world.CheckPaintingStuff(TerrainColor.Black, onIt, false, ref shown, false));
		TestGame.Manager<VD_PhysicsManager>().Paint(onIt, TerrainColor.Black);
		Assert.Equal(TerrainColor.Green, Terrain("AutoPaint").GetColorAt(new Vector3(-350, 50, 0)));
	}

	[Fact]
	public void ColourKeysStepThroughTheCollectedColoursInPaletteOrder () {
		Level(GameEvent.GetBlueColor, GameEvent.GetGreenColor, GameEvent.GetRedColor);
		VD_BrushManager brush = TestGame.Manager<VD_BrushManager>();
		// Each press of E steps to the next collected colour (green, then blue), and a wheel step
		// of -1 moves on to red.
		TestGame.Run("key E");
		Assert.Equal(TerrainColor.Green, brush.GetSelectedBrushTerrainColor());
		TestGame.Run("key E");
		Assert.Equal(TerrainColor.Blue, brush.GetSelectedBrushTerrainColor());
		TestGame.Run("wheel -1");
		Assert.Equal(TerrainColor.Red, brush.GetSelectedBrushTerrainColor());

		// Picking black from the palette hides the colour buttons, and E from black moves to red.
		TestGame.Run("click HudPalette", "click HudBlack");
		Assert.Equal(TerrainColor.Black, brush.GetSelectedBrushTerrainColor());
		Assert.False(TestGame.OnHud("HudBlue"));
		TestGame.Run("key E");
		Assert.Equal(TerrainColor.Red, brush.GetSelectedBrushTerrainColor());
	}

	[Fact]
	public void CuttingTheYellowPaintBetweenGeneratorAndReceiverBreaksThePower () {
		Level(GameEvent.GetBlueColor, GameEvent.GetYellowColor);
		VD_EnergyReciever receiver = TestGame.Manager<VD_EnergyReciever>();
		// After Q, a stroke from x 312 to 712 at y 284 in 20 steps joins the generator to the
		// receiver and powers it.
		TestGame.Run("key Q");
		Stroke(0, 312, 284, 712, 284, 20);
		Assert.True(receiver.IsPowered());

		// A short erase in the middle cuts the line, so the receiver loses power and plays its
		// sound.
		Stroke(1, 500, 284, 520, 284, 1);
		Assert.False(receiver.IsPowered());
		Assert.True(receiver.GetComponent<AudioSource>().isPlaying);
	}
}
