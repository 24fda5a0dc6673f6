/// <summary>
/// Watches the frame time and lowers or raises the graphics quality on its own.
/// </summary>
public class VD_AutoQualityWatchdog {

	// Averages over this many seconds decide: slower than 30 fps lowers a step, faster than 50 fps raises one.
	private const float watchSeconds = 3f;
	private const float slowFrameTime = 1f / 30f;
	private const float fastFrameTime = 1f / 50f;

	private VD_GameWorldManager gameWorldManager;
	private float watchedTime;
	private int watchedFrames;
	// The steps the watchdog turned off: HD textures, VSync, render-to-texture.
	private bool[] lowered = new bool[3];

	public VD_AutoQualityWatchdog (VD_GameWorldManager gameWorldManager, VD_GameCamera gameCamera) {
		this.gameWorldManager = gameWorldManager;
		// The world manager turns auto quality on without calling Initialize.
		Initialize();
	}

	public void Initialize () {
		watchedTime = 0;
		watchedFrames = 0;
	}

	public void UpdateWathdog (float timeBetweenFrames) {
		// Paused frames (time scale 0) say nothing about the frame rate.
		if (!gameWorldManager.GetAutoQualityActive() || timeBetweenFrames <= 0) {
			return;
		}

		watchedTime += timeBetweenFrames;
		watchedFrames++;
		if (watchedTime < watchSeconds) {
			return;
		}

		float averageFrameTime = watchedTime / watchedFrames;
		if (averageFrameTime > slowFrameTime) {
			LowerQuality();
		}
		else if (averageFrameTime < fastFrameTime) {
			RaiseQuality();
		}
		Initialize();
	}

	// One step a time: HD textures go first, then VSync, then render-to-texture. Raising gives back only what the
	// watchdog took, last taken first, so the player's and the level's own choices stay.
	private void LowerQuality () {
		for (int step = 0; step < lowered.Length; step++) {
			if (IsOn(step)) {
				lowered[step] = true;
				Switch(step, false);
				return;
			}
		}
	}

	private void RaiseQuality () {
		for (int step = lowered.Length - 1; step >= 0; step--) {
			if (lowered[step]) {
				lowered[step] = false;
				Switch(step, true);
				return;
			}
		}
	}

	private bool IsOn (int step) {
		switch (step) {
		case 0: return gameWorldManager.GetHDTexturesActive();
		case 1: return gameWorldManager.GetVSyncActive();
		default: return gameWorldManager.GetRenderToTexturePaintingsActive();
		}
	}

	private void Switch (int step, bool on) {
		switch (step) {
		case 0: if (on) gameWorldManager.ActivateHDTextures(); else gameWorldManager.DeactivateHDTextures(); break;
		case 1: if (on) gameWorldManager.ActivateVSync(); else gameWorldManager.DeactivateVSync(); break;
		default: if (on) gameWorldManager.ActivateRenderToTexturePaintings(); else gameWorldManager.DeactivateRenderToTexturePaintings(); break;
		}
	}
}
