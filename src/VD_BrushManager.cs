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
	private bool isErasing;
	private bool forceWhiteParticle;
	private VD_LevelBrushes levelBrushes;
	private VD_LogicCursor cursor;
	private VD_GameWorldManager gameWorldManager;
	private VD_InputManager inputManager;
	private VD_PhysicsManager physicsManager;
	private VD_HudManager hudManager;
	private VD_HudPalette hudPalette;

	public override void Initialize () {
		base.Initialize();
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		physicsManager = FindObjectOfType(typeof(VD_PhysicsManager)) as VD_PhysicsManager;
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		hudPalette = FindObjectOfType(typeof(VD_HudPalette)) as VD_HudPalette;
		selectedColor = defaultBrushColor;
		isMouseVisible = true;
	}

	// The level's brush textures give the size of each colour's stroke; its cursor follows the mouse.
	public void InitializeLevel (int levelNumber) {
		levelBrushes = FindObjectOfType(typeof(VD_LevelBrushes)) as VD_LevelBrushes;
		cursor = FindObjectOfType(typeof(VD_LogicCursor)) as VD_LogicCursor;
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

	// Holding the right button makes the brush the eraser for that time.
	public TerrainColor GetSelectedBrushTerrainColor () {
		return isErasing ? TerrainColor.Black : selectedColor;
	}

	// The hero's aura and the cursor take the colour.
	public void SetSelectedBrushColor (TerrainColor color) {
		selectedColor = color;
		VD_LogicBorn born = gameWorldManager.GetBorn();
		if (born != null) born.GetAura().SetColor(color);
		if (cursor != null) cursor.SetColor(gameWorldManager.GetAssetColor(color));
	}

	public void ForceWhiteParticle (bool force) {
		forceWhiteParticle = force;
	}

	public bool IsPainting () {
		return isPainting;
	}

	/// <summary>
	/// Once a frame in a level: the palette follows the terrain painter on the HUD, the cursor
	/// follows the mouse leaving its trail, and while a button is held off the palette the stroke
	/// paints (left, in the selected colour) or erases (right) the terrain under it, emitting a paint
	/// particle where it lays new paint. The world manager may refuse the stroke first.
	/// </summary>
	public void UpdateMouse () {
		isPainting = false;
		isErasing = false;
		if (!canStartUpdating || gameWorldManager.isMenuMode) return;

		bool painter = hudManager.HasHudElement("HudTerrainPainter");
		if (painter && !hudPalette.isAddedToHudManager) hudManager.AddHudElement("HudPalette");
		else if (!painter && hudPalette.isAddedToHudManager) hudManager.RemoveHudElement("HudPalette");

		Vector3 position = inputManager.GetWorldMousePosition();
		if (cursor != null) {
			cursor.transform.position = new Vector3(position.x, position.y, cursor.transform.position.z);
			cursor.ShowParticleEffect();
		}
		gameWorldManager.UpdateBackGorunds();
		if (hudPalette.isAddedToHudManager && !physicsManager.HasPaintingsLeft()) hudManager.AddHudElement("HudNoPaintingsLeft");
		else hudManager.RemoveHudElement("HudNoPaintingsLeft");

		if (gameWorldManager.IsPaused() || !isMouseVisible || !hudPalette.isAddedToHudManager || hudPalette.IsMouseOver()) return;
		isErasing = inputManager.IsMouseButtonHeld(1);
		isPainting = isErasing || inputManager.IsMouseButtonHeld(0);
		if (!isPainting) return;

		TerrainColor color = GetSelectedBrushTerrainColor();
		Texture2D texture = levelBrushes != null ? levelBrushes.GetBrushTexture(color) : null;
		VD_Quad quad = texture != null ? new VD_Quad(position, texture.width, texture.height) : new VD_Quad(position, eraserSize.x, eraserSize.y);
		TerrainColor spriteColor = color;
		if (gameWorldManager.CheckPaintingStuff(color, quad, false, ref spriteColor, false) && physicsManager.Paint(quad, color)) {
			gameWorldManager.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, position, Quaternion.identity, paintParticleScale, forceWhiteParticle ? "White" : spriteColor.ToString());
		}
	}

	// The palette shows again just the colours the profile has.
	public void ResetAddedPaletteColors () {
		hudPalette.UpdateColors();
	}
}
