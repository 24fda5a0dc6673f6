/// <summary>
/// Languages the text manager can show.
/// </summary>
public enum Language {
	English,
	German,
	French,
	Italian,
	Spanish,
	Catalan,
	Russian,
	Internet
}
