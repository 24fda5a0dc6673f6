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

	// One step a time: HD textures go first, then VSync, then render-to-texture; raising goes back in reverse.
	private void LowerQuality () {
		if (gameWorldManager.GetHDTexturesActive()) {
			gameWorldManager.DeactivateHDTextures();
		}
		else if (gameWorldManager.GetVSyncActive()) {
			gameWorldManager.DeactivateVSync();
		}
		else {
			gameWorldManager.DeactivateRenderToTexturePaintings();
		}
	}

	private void RaiseQuality () {
		if (!gameWorldManager.GetRenderToTexturePaintingsActive()) {
			gameWorldManager.ActivateRenderToTexturePaintings();
		}
		else if (!gameWorldManager.GetVSyncActive()) {
			gameWorldManager.ActivateVSync();
		}
		else {
			gameWorldManager.ActivateHDTextures();
		}
	}
}
