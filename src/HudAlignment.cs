/// <summary>
/// Screen corner (or the centre) a HUD position is measured from.
/// </summary>
public enum HudAlignment {
	BottomLeft,
	BottomRight,
	TopLeft,
	TopRight,
	Center
}
