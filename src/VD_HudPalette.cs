/// <summary>
/// HUD palette the player picks paint colours from.
/// </summary>
public class VD_HudPalette : VD_HudElement {

	public void ActivateFastAccess (TerrainColor color) {
		throw new System.NotImplementedException();
	}

	public void DisableAutoScaling () {
		throw new System.NotImplementedException();
	}

	public void ForceOpenPalette () {
		throw new System.NotImplementedException();
	}

	public TerrainColor GetCurrentColor () {
		throw new System.NotImplementedException();
	}

	public TerrainColor GetLastColor () {
		throw new System.NotImplementedException();
	}

	public void GetNewColor (TerrainColor color) {
		throw new System.NotImplementedException();
	}

	public PaletteState GetPaletteState () {
		throw new System.NotImplementedException();
	}

	public void SetAutoScaling (float scalingAmount, float scalingSpeed) {
		throw new System.NotImplementedException();
	}

	public void SetShowFoldedPaletteState (bool show) {
		throw new System.NotImplementedException();
	}
}
