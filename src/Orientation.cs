/// <summary>
/// Orientation of the game camera's screen.
/// </summary>
public enum Orientation {
	Landscape,
	Portrait
}
