/// <summary>
/// States of the HUD colour palette's animation.
/// </summary>
public enum PaletteState {
	Idle,
	ShowPaletteFolded,
	MovingToIdle,
	ShowColors,
	HideColors,
	HidePaletteUnfolded
}
