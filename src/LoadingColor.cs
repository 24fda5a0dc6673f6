/// <summary>
/// Colour of the loading overlay.
/// </summary>
public enum LoadingColor {
	Black,
	White
}
