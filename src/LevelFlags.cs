/// <summary>
/// Kind of play a level is loaded for (normal, challenge mode, after the tutorial).
/// </summary>
public enum LevelFlags {
	Normal,
	Challenge,
	AfterTutorial
}
