/// <summary>
/// Art gallery pictures the player can unlock.
/// </summary>
public enum UnlockedArtGallery {
	HasUnlockedArtGallery1,
	HasUnlockedArtGallery2,
	HasUnlockedArtGallery3,
	HasUnlockedArtGallery4,
	HasUnlockedArtGallery5,
	HasUnlockedArtGallery6,
	HasUnlockedArtGallery7,
	HasUnlockedArtGallery8,
	HasUnlockedArtGallery9
}
