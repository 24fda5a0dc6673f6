/// <summary>
/// Watches the frame time and lowers or raises the graphics quality on its own.
/// </summary>
public class VD_AutoQualityWatchdog {

	public VD_AutoQualityWatchdog (VD_GameWorldManager gameWorldManager, VD_GameCamera gameCamera) {
		throw new System.NotImplementedException();
	}

	public void Initialize () {
		throw new System.NotImplementedException();
	}

	public void UpdateWathdog (float timeBetweenFrames) {
		throw new System.NotImplementedException();
	}
}
