/// <summary>
/// Which way the level-select menu background is moving.
/// </summary>
public enum BackgroundMoveDirection {
	ToCenter,
	ToLeftLevel,
	ToRightLevel
}
