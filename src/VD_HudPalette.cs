using UnityEngine;

/// <summary>
/// HUD palette the player picks paint colours from. Folded it shows the selected colour; pressing it
/// opens it (ShowColors) with a button for each colour the profile has. The next/previous colour
/// keys and the mouse wheel step through the colours in the world manager's order.
/// </summary>
public class VD_HudPalette : VD_HudColor {

	public float transitionTime = 0.3f;

	// By TerrainColor: each colour's button and the event that gives it.
	private static readonly string[] colorButtons = { "HudBlack", "HudBlue", "HudGreen", "HudBrown", "HudRed", "HudYellow" };
	private static readonly GameEvent[] colorEvents = { GameEvent.GetEraserColor, GameEvent.GetBlueColor, GameEvent.GetGreenColor, GameEvent.GetBrownColor, GameEvent.GetRedColor, GameEvent.GetYellowColor };

	private PaletteState state;
	private float stateTime;
	private TerrainColor lastColor;
	private VD_BrushManager brushManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_InputManager inputManager;

	public override void Initialize () {
		base.Initialize();
		brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		lastColor = brushManager.defaultBrushColor;
	}

	public override void Reset () {
		base.Reset();
		SetState(PaletteState.Idle);
	}

	public override void OnAddedToHudManager () {
		base.OnAddedToHudManager();
		ShowCurrentColor();
	}

	public override void OnRemovedFromHudManager () {
		base.OnRemovedFromHudManager();
		SetState(PaletteState.Idle);
	}

	/// <summary>
	/// The colour keys and wheel, then the palette's animation: folded it appears and settles to
	/// Idle; a closing palette folds back to Idle.
	/// </summary>
	public override void ApplyHudElementEffects () {
		base.ApplyHudElementEffects();
		float wheel = inputManager.GetMouseWheel();
		if (inputManager.IsNextColorPressed() || wheel > 0) ActivateFastAccess(gameWorldManager.GetNextColor());
		else if (inputManager.IsPreviousColorPressed() || wheel < 0) ActivateFastAccess(gameWorldManager.GetPreviousColor());

		stateTime += Time.deltaTime;
		if (stateTime < transitionTime) return;
		if (state == PaletteState.ShowPaletteFolded) SetState(PaletteState.MovingToIdle);
		else if (state == PaletteState.MovingToIdle || state == PaletteState.HideColors || state == PaletteState.HidePaletteUnfolded) SetState(PaletteState.Idle);
	}

	// Pressing the palette opens or closes it.
	protected override void OnColorPressed () {
		SetState(state == PaletteState.ShowColors ? PaletteState.HideColors : PaletteState.ShowColors);
	}

	public TerrainColor GetCurrentColor () {
		return brushManager.GetSelectedBrushTerrainColor();
	}

	// The last colour picked that was not the eraser.
	public TerrainColor GetLastColor () {
		return lastColor;
	}

	public PaletteState GetPaletteState () {
		return state;
	}

	/// <summary>
	/// Picks the colour straight away; an open palette folds up.
	/// </summary>
	public void ActivateFastAccess (TerrainColor color) {
		brushManager.SetSelectedBrushColor(color);
		if (color != TerrainColor.Black) lastColor = color;
		ShowCurrentColor();
		if (state == PaletteState.ShowColors) SetState(PaletteState.HidePaletteUnfolded);
	}

	// A colour just got: it is picked and the palette shows itself folded.
	public void GetNewColor (TerrainColor color) {
		ActivateFastAccess(color);
		SetState(PaletteState.ShowPaletteFolded);
	}

	public void ForceOpenPalette () {
		SetState(PaletteState.ShowColors);
	}

	public void SetShowFoldedPaletteState (bool show) {
		SetState(show ? PaletteState.ShowPaletteFolded : PaletteState.Idle);
	}

	/// <summary>
	/// The colour buttons on the HUD: while the palette is open, those of the colours the profile
	/// has; otherwise none.
	/// </summary>
	public void UpdateColors () {
		for (int i = 0; i < colorButtons.Length; i++) {
			if (state == PaletteState.ShowColors && isAddedToHudManager && gameWorldManager.EventHappened(colorEvents[i])) hudManager.AddHudElement(colorButtons[i]);
			else hudManager.RemoveHudElement(colorButtons[i]);
		}
	}

	// Whether the mouse is on the palette or one of its buttons, where it must not paint.
	public bool IsMouseOver () {
		Vector3 mouse = inputManager.GetHudMousePosition();
		if (quad != null && quad.Contains(mouse)) return true;
		foreach (string button in colorButtons) {
			VD_HudElement element = hudManager.GetHudElement(button);
			if (element != null && element.isAddedToHudManager && element.GetClickQuad() != null && element.GetClickQuad().Contains(mouse)) return true;
		}
		return false;
	}

	private void SetState (PaletteState newState) {
		state = newState;
		stateTime = 0;
		UpdateColors();
	}

	private void ShowCurrentColor () {
		color = GetCurrentColor();
		if (renderer != null) renderer.material.color = gameWorldManager.GetAssetColor(color);
	}
}
