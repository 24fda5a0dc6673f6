/*
 * Checks VD_TextManager's language packs through the menus. Choosing a language rewrites the
 * visible labels and their fonts, and the Internet language appears only after its unlock event.
 * An unknown text id shows ERROR, and unloading a pack drops its texts and voice objects. The
 * helpers read the AssociatedText mesh of a HUD object and the Selected marker of a language
 * button. OpenSettings picks the first-run language and then opens Settings, waiting 200 frames
 * for each menu change.
 */
using UnityEngine;
using Xunit;

public class TextTests {

	static TextMesh Shown (string name) {
		return GameObject.Find(name).transform.FindChild("AssociatedText").GetComponent<TextMesh>();
	}

	static bool Marked (string language) {
		// A language button counts as marked when its Selected child's renderer is enabled.
		return GameObject.Find("LanguageButton" + language).transform.FindChild("Selected").renderer.enabled;
	}

	static VD_TextManager Texts () {
		return TestGame.Manager<VD_TextManager>();
	}

	// First-run choice, then Settings.
	static void OpenSettings (string firstLanguage) {
		TestGame.Boot("Menu");
		TestGame.Run("click LanguageButton" + firstLanguage, "frames 200", "click SettingsButton", "frames 200");
		Assert.Equal(GameState.SettingsMenu, TestGame.State());
	}

	[Fact]
	public void ChoosingALanguageRewritesTheShownTexts () {
		TestGame.Boot("Menu");
		Assert.Equal(GameState.SelectLanguageFirstTime, TestGame.State());
		TestGame.Run("click LanguageButtonEnglish", "frames 200");
		Assert.Equal(GameState.MainMenu, TestGame.State());
		Assert.Equal("Play", Shown("PlayGameButton").text);

		// Only 2 frames pass after the German click, so the labels on the open screen are
		// rewritten without leaving it.
		TestGame.Run("click SettingsButton", "frames 200", "click LanguageButtonGerman", "frames 2");
		Assert.Equal(Language.German, Texts().GetSelectedLanguage());
		Assert.Equal("Sprache", Shown("LanguagesLabel").text);
		// Fonts are compared by identity: each language uses its own font object.
		Assert.Same(Texts().NormalFont, Shown("LanguagesLabel").font);
		Assert.True(Marked("German"));
		Assert.False(Marked("English"));

		TestGame.Run("click LanguageButtonRussian", "frames 2");
		Assert.Equal("Язык", Shown("LanguagesLabel").text);
		Assert.Same(Texts().NormalFontRussian, Shown("LanguagesLabel").font);
		// A button's label comes from the pack as well.
		Assert.Equal(new object[] { "Качество", Texts().NormalFontRussian }, new object[] { Shown("QualitySettingsButton").text, Shown("QualitySettingsButton").font });

		// Labels on the main menu follow the new language once that screen is shown again.
		TestGame.Run("click SettingsBackToMainMenu", "frames 200");
		Assert.Equal("Играть", Shown("PlayGameButton").text);
	}

	[Fact]
	public void InternetStaysOffTheHudUntilUnlockedAndItsBadgeClearsOnceTried () {
		OpenSettings("English");
		Assert.False(TestGame.OnHud("LanguageButtonInternet"));

		// The event is set while Settings is open, so Settings is left and reopened before the
		// button is expected on the HUD.
		TestGame.Manager<VD_GameWorldManager>().SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
		TestGame.Run("click SettingsBackToMainMenu", "frames 200", "click SettingsButton", "frames 200");
		Assert.True(TestGame.OnHud("LanguageButtonInternet"));
		Renderer badge = GameObject.Find("LanguageButtonInternet").transform.FindChild("NewContent").renderer;
		Assert.True(badge.enabled);

		// Trying the language raises TriedInternetLanguage, and the NewContent badge goes off.
		TestGame.Run("click LanguageButtonInternet", "frames 2");
		Assert.Equal("LANGUAGEZ", Shown("LanguagesLabel").text);
		Assert.True(TestGame.Manager<VD_GameWorldManager>().EventHappened(GameEvent.TriedInternetLanguage));
		Assert.False(badge.enabled);
	}

	[Fact]
	public void AnUnknownIdShowsError () {
		TestGame.Boot("Menu");
		TestGame.Run("click LanguageButtonEnglish", "frames 200");
		// Changing textID before Settings opens makes the label ask for an id the pack lacks.
		GameObject.Find("LanguagesLabel").GetComponent<VD_HudText>().textID = "NoSuchText";
		TestGame.Run("click SettingsButton", "frames 200");
		Assert.Equal("ERROR", Shown("LanguagesLabel").text);
	}

	[Fact]
	public void AnUnloadedPackHasNoTextsNorVoices () {
		TestGame.Boot("Menu");
		VD_TextManager texts = Texts();
		GameObject voice = texts.GetText("Menu", "voice").GetVoice().gameObject;
		Assert.NotNull(voice.GetComponent<VD_Voice>());

		texts.UnLoadTextPack("Menu");
		// One frame lets Unity finish destroying the voice object. A destroyed object compares
		// equal to null only through ==, so the check below does not use Assert.Null.
		Host.Start.Frames(1);
		Assert.Null(texts.GetText("Menu", "PlayGameButton"));
		Assert.True(voice == null);

		texts.LoadTextPack("Menu");
		Assert.Equal("Play", texts.GetText("Menu", "PlayGameButton").GetText());
		// Loading a second pack does not show the Menu ids under its name, because each pack is
		// looked up on its own.
		texts.LoadTextPack("World01-Level01");
		Assert.Null(texts.GetText("World01-Level01", "PlayGameButton"));
	}
}
