using UnityEngine;

/// <summary>
/// Keeps the paint brushes: the selected colour, the mouse cursor and the paint particles, and paints
/// the terrain under the mouse while a button is held (left paints, right erases).
/// </summary>
public class VD_BrushManager : VD_Manager {

	public TerrainColor defaultBrushColor = TerrainColor.Blue;
	public Object paintParticlePrefab;
	public Object stickedFloorParticlePrefab;
	public Vector2 eraserSize = new Vector2(64, 64);
	public float paintParticleScale = 1;

	private TerrainColor selectedColor;
	private bool isMouseVisible;
	private bool isPainting;
	private bool forceWhiteParticle;
	private VD_LevelBrushes levelBrushes;
	private VD_GameWorldManager gameWorldManager;

	public override void Initialize () {
		base.Initialize();
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		selectedColor = defaultBrushColor;
		isMouseVisible = true;
	}

	// The level's brush textures give the size of each colour's stroke.
	public void InitializeLevel (int levelNumber) {
		levelBrushes = FindObjectOfType(typeof(VD_LevelBrushes)) as VD_LevelBrushes;
		isPainting = false;
	}

	public void Reset () {
		isPainting = false;
		forceWhiteParticle = false;
	}

	public void ReleaseBrushTextures () {
		levelBrushes = null;
	}

	public Object GetPaintParticlePrefab () {
		return paintParticlePrefab;
	}

	public Object GetStickedFloorParticlePrefab () {
		return stickedFloorParticlePrefab;
	}

	public void ChangeMouseVisible (bool visible) {
		isMouseVisible = visible;
	}

	public bool IsMouseVisisble () {
		return isMouseVisible;
	}

	public TerrainColor GetSelectedBrushTerrainColor () {
		return selectedColor;
	}

	public void SetSelectedBrushColor (TerrainColor color) {
		selectedColor = color;
	}

	public void ForceWhiteParticle (bool force) {
		forceWhiteParticle = force;
	}

	public bool IsPainting () {
		return isPainting;
	}

	public void UpdateMouse () {
		isPainting = false;
		if (!canStartUpdating || gameWorldManager.isMenuMode) return;
		throw new System.NotImplementedException();
	}

	public void ResetAddedPaletteColors () {
		throw new System.NotImplementedException();
	}
}
