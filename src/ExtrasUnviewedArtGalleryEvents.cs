/// <summary>
/// Art gallery pictures the player has not looked at yet in the Extras menu.
/// </summary>
public enum ExtrasUnviewedArtGalleryEvents {
	HasViewedArtGallery1,
	HasViewedArtGallery2,
	HasViewedArtGallery3,
	HasViewedArtGallery4,
	HasViewedArtGallery5,
	HasViewedArtGallery6,
	HasViewedArtGallery7,
	HasViewedArtGallery8,
	HasViewedArtGallery9
}
