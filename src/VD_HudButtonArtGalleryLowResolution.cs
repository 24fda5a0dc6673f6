/// <summary>
/// HUD button that shows a low-resolution art gallery picture.
/// </summary>
public class VD_HudButtonArtGalleryLowResolution : VD_HudButton {

	public void Init () {
		throw new System.NotImplementedException();
	}

	public void RemoveAllHudElements () {
		throw new System.NotImplementedException();
	}
}
