/// <summary>
/// Paint colours of the terrain and the brushes.
/// </summary>
public enum TerrainColor {
	Black,
	Blue,
	Green,
	Brown,
	Red,
	Yellow,
	NonTraspasableNonPaintable
}
