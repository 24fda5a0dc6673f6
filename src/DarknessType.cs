/// <summary>
/// Kind of darkness that VD_HudFocusPointDarkness draws around a focus point.
/// </summary>
public enum DarknessType {
	FullDarkness
}
