/// <summary>
/// Screen corner a HUD position is measured from.
/// </summary>
public enum HudAlignment {
	BottomLeft
}
