/// <summary>
/// How a menu background transition runs.
/// </summary>
public enum TransitionInfo {
	Complete
}
