/// <summary>
/// Control scheme the HUD uses.
/// </summary>
public enum HudMode {
	Accelerometer,
	TwoFingers
}
