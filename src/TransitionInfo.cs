/// <summary>
/// Whether a menu background transition runs completely or partially.
/// </summary>
public enum TransitionInfo {
	Complete,
	Partial
}
