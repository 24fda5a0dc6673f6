using UnityEngine;

/// <summary>
/// Loads the text packs and fonts of the selected language.
/// </summary>
public class VD_TextManager : VD_Manager {

	public Font NormalFont;
	public Material NormalFontMaterial;
	public Font NormalFontRussian;
	public Material NormalMaterialRussian;
	public Font SelectedFont;
	public Material SelectedFontMaterial;
	public Material SelectedFontMaterialRussian;
	public Font SelectedFontRussian;

	public Font GetLanguageFont (Language language) {
		throw new System.NotImplementedException();
	}

	public float GetLanguageSizeFactor (Language language) {
		throw new System.NotImplementedException();
	}

	public Language GetSelectedLanguage () {
		throw new System.NotImplementedException();
	}

	public Font GetSelectedLanguageFont () {
		throw new System.NotImplementedException();
	}

	public float GetSelectedLanguageSizeFactor () {
		throw new System.NotImplementedException();
	}

	public VD_Text GetText (string textPackID, string textID) {
		throw new System.NotImplementedException();
	}

	public bool HasUnlockedInternetLanguage () {
		throw new System.NotImplementedException();
	}

	public void LoadTextPack (string textPackID) {
		throw new System.NotImplementedException();
	}

	public void SetHasUnlockedInternetLanguage (bool unlocked) {
		throw new System.NotImplementedException();
	}

	public void SetSelectedLanguage (Language language) {
		throw new System.NotImplementedException();
	}

	public void UnLoadTextPack (string textPackID) {
		throw new System.NotImplementedException();
	}
}
