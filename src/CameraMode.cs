/// <summary>
/// How the game camera follows the level.
/// </summary>
public enum CameraMode {
	FollowScreen
}
