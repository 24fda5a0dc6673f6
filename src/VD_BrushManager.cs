using UnityEngine;

/// <summary>
/// Keeps the paint brushes: the selected colour, the mouse cursor and the paint particles.
/// </summary>
public class VD_BrushManager : VD_Manager {

	public TerrainColor defaultBrushColor;

	public void ChangeMouseVisible (bool visible) {
		throw new System.NotImplementedException();
	}

	public void ForceWhiteParticle (bool force) {
		throw new System.NotImplementedException();
	}

	public Object GetPaintParticlePrefab () {
		throw new System.NotImplementedException();
	}

	public TerrainColor GetSelectedBrushTerrainColor () {
		throw new System.NotImplementedException();
	}

	public Object GetStickedFloorParticlePrefab () {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel (int levelNumber) {
		throw new System.NotImplementedException();
	}

	public bool IsMouseVisisble () {
		throw new System.NotImplementedException();
	}

	public bool IsPainting () {
		throw new System.NotImplementedException();
	}

	public void ReleaseBrushTextures () {
		throw new System.NotImplementedException();
	}

	public void Reset () {
		throw new System.NotImplementedException();
	}

	public void ResetAddedPaletteColors () {
		throw new System.NotImplementedException();
	}

	public void SetSelectedBrushColor (TerrainColor color) {
		throw new System.NotImplementedException();
	}

	public void UpdateMouse () {
		throw new System.NotImplementedException();
	}
}
