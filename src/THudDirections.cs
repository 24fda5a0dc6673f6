/// <summary>
/// Direction of the last navigation move between HUD elements.
/// </summary>
public enum THudDirections {
	None,
	Up,
	Down,
	Left,
	Right
}
