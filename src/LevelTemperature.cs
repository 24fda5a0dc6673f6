/// <summary>
/// Temperature setting of a level.
/// </summary>
public enum LevelTemperature {
	Normal
}
