/*
 * Plays the blue colour tutorial level and checks how VD_LogicTutorialColor moves through its
 * steps. It wakes when the hero walks in, then focuses the palette, then the blue colour, then the
 * ground to paint, and at the end it lets the hero walk on. Each test calls WalkIn first, which
 * fills the tutorial and world fields that the other helpers read. Step reads the current
 * LogicState and At gives a named object's screen point. Near compares two points within one pixel
 * on x and y only, and Stroke drags the mouse to paint.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {

	VD_LogicTutorialColor tutorial;
	VD_GameWorldManager world;

	// The blue tutorial level with the fade of its start over; the hero then walks into the trigger and the tutorial
	// wakes, or with steps more frames it goes on to its first step.
	void WalkIn (bool skipFirst, int frames) {
		TestGame.Boot(Host.TutorialScene.Level);
		tutorial = TestGame.Manager<VD_LogicTutorialColor>();
		// skipFirst is set before any frames run, because the hero reaches the trigger during
		// them.
		tutorial.skipFirst = skipFirst;
		world = TestGame.Manager<VD_GameWorldManager>();
		TestGame.Run("frames 40", "hold right 20", "frames " + frames);
	}

	LogicState Step () {
		return Host.TutorialScene.Step(tutorial);
	}

	bool Shown (string name) {
		VD_HudElement element = TestGame.HudManager().GetHudElement(name);
		return element.isAddedToHudManager && element.renderer.enabled;
	}

	bool ArrowShown (string name) {
		return TestGame.OnHud("TutorialArrows") && GameObject.Find(name).renderer.enabled;
	}

	// Where a named object shows on the screen, through the camera that draws it.
	Vector3 At (string name) {
		return Host.Start.ScreenPoint(new[] { name });
	}

	static void Near (Vector3 expected, Vector3 actual) {
		// The Vector2 conversion drops z, so only the screen position is compared.
		Assert.True(Vector2.Distance(expected, actual) < 1, expected + " != " + actual);
	}

	void Stroke (int button, float x0, float x1, float y) {
		Input.SetMousePosition(x0, y);
		TestGame.Run("frames 1");
		Input.PressMouse(button);
		// The mouse moves in 20-pixel steps, one frame each. From 440 to 590 that visits 440, 460
		// and on up to 580: eight positions.
		for (float x = x0; x <= x1; x += 20) {
			Input.SetMousePosition(x, y);
			TestGame.Run("frames 1");
		}
		Input.ReleaseMouse(button);
		TestGame.Run("frames 1");
	}

	[Fact]
	public void TheHeroWalksInAndIsLedThroughThePaletteAndTheColourToPaintTheMarkedGround () {
		WalkIn(false, 0);
		Assert.Equal(LogicState.Wake, Step());
		// At Wake the palette is not yet on the HUD; 100 more frames bring step 1, with blue
		// already given.
		Assert.False(TestGame.OnHud("HudPalette"));
		TestGame.Run("frames 100");
		Assert.Equal(LogicState.Step01, Step());
		Assert.True(world.EventHappened(GameEvent.GetBlueColor));
		Assert.True(Shown("HudFocusPointDarkness") && Shown("HudFocusPointLightSpark") && Shown("MouseLeft"));
		Near(At("HudPalette"), At("HudFocusPointDarkness"));
		Assert.True(ArrowShown("ArrowLeft"));
		Assert.False(ArrowShown("ArrowDown"));
		float x = world.GetBornPosition().x;
		TestGame.Run("hold right 30");
		// Holding right does not change the born position while the tutorial runs; the test checks
		// this again once the tutorial is done.
		Assert.Equal(x, world.GetBornPosition().x);

		TestGame.Run("click HudPalette", "frames 5");
		Assert.Equal(LogicState.Step04, Step());
		Near(At("HudBlue"), At("HudFocusPointLightSpark"));
		Assert.True(ArrowShown("ArrowDown"));
		Assert.False(ArrowShown("ArrowLeft"));

		TestGame.Run("click HudBlue", "frames 120");
		Assert.Equal(LogicState.Step07, Step());
		// At step 7 the palette can no longer be touched, and the darkness focus sits at (512,
		// 114), the height the stroke below paints along.
		Assert.False(TestGame.Manager<VD_HudPalette>().CanBeTouched());
		Assert.False(Shown("HudFocusPointLightSpark"));
		VD_TutorialParticles particles = tutorial.GetComponentInChildren<VD_TutorialParticles>();
		Assert.True(particles.transform.GetChild(0).renderer.enabled);
		Near(new Vector3(512, 114, 0), At("HudFocusPointDarkness"));
		// The pointer follows the particle creator along the nodes, 40 below it, showing the click.
		Vector3 creator = Camera.main.WorldToScreenPoint(particles.GetCurrentCreator());
		// The pointer is checked against the creator's current screen point, 40 pixels below it.
		Near(creator - new Vector3(0, 40, 0), At("MouseLeft"));

		// Green under the nodes is not what the tutorial asks for; blue under every node ends the tutorial.
		TestGame.Manager<VD_PhysicsManager>().Paint(new VD_Quad(new Vector3(0, -270, 0), 200, 20), TerrainColor.Green);
		TestGame.Run("frames 5");
		Assert.Equal(LogicState.Step07, Step());
		// A left-button stroke at y 114 from 440 to 590 paints the selected blue across the nodes
		// and moves the tutorial to step 9.
		Stroke(0, 440, 590, 114);
		TestGame.Run("frames 5");
		Assert.Equal(LogicState.Step09, Step());
		Assert.False(particles.transform.GetChild(0).renderer.enabled);
		Assert.True(GameObject.Find("TutorialDoneText").renderer.enabled);
		Assert.False(TestGame.OnHud("TutorialArrows") || Shown("MouseLeft"));
		TestGame.Run("hold right 30");
		Assert.True(world.GetBornPosition().x > x);
	}

	[Fact]
	public void PausingStopsTheStepAndUnpausingBringsBackThePointerAndTheArrows () {
		WalkIn(false, 30);
		// Escape 30 frames after the walk-in pauses while still at Wake; the step does not advance
		// during the pause, and the arrows leave the HUD.
		TestGame.Run("key esc", "frames 200");
		Assert.Equal(GameState.PauseMainMenu, TestGame.State());
		Assert.Equal(LogicState.Wake, Step());
		Assert.False(TestGame.OnHud("TutorialArrows"));
		TestGame.Run("click HudPauseResumeGame");
		Assert.True(TestGame.OnHud("TutorialArrows"));
		// 70 frames after resuming, step 1 is reached.
		TestGame.Run("frames 70");
		Assert.Equal(LogicState.Step01, Step());
		Assert.True(ArrowShown("ArrowLeft"));

		// Pausing the world directly also takes the pointer and the arrows off the HUD, and
		// unpausing brings them back.
		world.Pause();
		TestGame.Run("frames 5");
		Assert.False(TestGame.OnHud("MouseLeft") || TestGame.OnHud("TutorialArrows"));
		world.Unpause();
		TestGame.Run("frames 5");
		Assert.True(Shown("MouseLeft"));
		Assert.True(TestGame.OnHud("TutorialArrows"));
	}

	[Fact]
	public void SkippingTheFirstStepOpensThePaletteAndFocusesTheColourAtOnce () {
		// With skipFirst, 100 frames go straight to step 4 with the palette already showing its
		// colours.
		WalkIn(true, 100);
		Assert.Equal(LogicState.Step04, Step());
		Assert.Equal(PaletteState.ShowColors, TestGame.Manager<VD_HudPalette>().GetPaletteState());
		Near(At("HudBlue"), At("HudFocusPointDarkness"));
		Assert.True(Shown("MouseLeft"));
		TestGame.Run("click HudBlue", "frames 5");
		Assert.Equal(LogicState.Step07, Step());
	}
}
