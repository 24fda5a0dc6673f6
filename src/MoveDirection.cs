/// <summary>
/// Direction the hero walks in when it moves on its own.
/// </summary>
public enum MoveDirection {
	Stop,
	Left,
	Right
}
