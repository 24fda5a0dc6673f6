using UnityEngine;

/// <summary>
/// HUD button that shows the art gallery pictures, one a page (Page0-Page8 mark the page). Screens lower than
/// highResolutionHeight get the low-resolution set. A picture not unlocked yet shows lockedPicture.
/// </summary>
public class VD_HudButtonArtGalleryLowResolution : VD_HudButton {

	public Material[] lowResolutionPictures;
	public Material[] highResolutionPictures;
	public Material lockedPicture;
	public int highResolutionHeight = 1080;

	private Material[] pictures;
	private VD_GameWorldManager gameWorldManager;
	private int currentPage;
	private int shownPage;
	// One bit a page seen during this visit; leaving clears their "new content" flags.
	private int viewedPages;

	public void Init () {
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		pictures = Screen.height < highResolutionHeight ? lowResolutionPictures : highResolutionPictures;
		currentPage = 0;
		// The page marks are added after Init, so the first page is shown on the first update.
		shownPage = -1;
		viewedPages = 0;
		(FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager).AddHudElement(name);
	}

	public void RemoveAllHudElements () {
		for (int i = 0; i < pictures.Length; i++) {
			if ((viewedPages & (1 << i)) != 0) {
				gameWorldManager.RemoveUnviewedArtGalleryHappened((ExtrasUnviewedArtGalleryEvents) i);
			}
		}
		hudManager.RemoveHudElement(name);
	}

	public override void ApplyHudElementEffects () {
		base.ApplyHudElementEffects();

		// The page buttons have no behaviour of their own: the gallery turns the page when one is released.
		if (hudManager.IsPressUp(hudManager.GetHudElement("PreviousPageButton")) && currentPage > 0) {
			currentPage--;
		}
		if (hudManager.IsPressUp(hudManager.GetHudElement("NextPageButton")) && currentPage < pictures.Length - 1) {
			currentPage++;
		}
		if (shownPage != currentPage) {
			ShowPage();
		}
	}

	private void ShowPage () {
		shownPage = currentPage;
		if (gameWorldManager.UnlockedArtGalleryHappened((UnlockedArtGallery) currentPage)) {
			renderer.sharedMaterial = pictures[currentPage];
			viewedPages |= 1 << currentPage;
		}
		else {
			renderer.sharedMaterial = lockedPicture;
		}

		// Of the page marks only the current page's shows.
		for (int i = 0; i < pictures.Length; i++) {
			VD_HudElement page = hudManager.GetHudElement("Page" + i);
			if (i == currentPage) {
				page.Show();
			}
			else {
				page.ForceHide();
			}
		}

		// No previous page on the first one, no next page on the last one; there the focus goes to the other button.
		if (currentPage > 0) {
			hudManager.AddHudElement("PreviousPageButton");
		}
		else {
			hudManager.RemoveHudElement("PreviousPageButton");
			hudManager.SetFocus("NextPageButton");
		}
		if (currentPage < pictures.Length - 1) {
			hudManager.AddHudElement("NextPageButton");
		}
		else {
			hudManager.RemoveHudElement("NextPageButton");
			hudManager.SetFocus("PreviousPageButton");
		}
	}
}
