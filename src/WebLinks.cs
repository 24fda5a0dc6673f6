/// <summary>
/// External web pages the game can open.
/// </summary>
public enum WebLinks {
	FullVersion,
	SteamGreenlight
}
