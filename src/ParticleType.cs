/// <summary>
/// Kinds of particle effect the game world manager spawns.
/// </summary>
public enum ParticleType {
	Bounce,
	Cursor,
	Fire,
	Ice,
	JumpStart,
	Paint,
	Spark,
	Sticked,
	StickedFloor
}
