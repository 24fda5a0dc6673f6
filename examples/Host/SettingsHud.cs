using UnityEngine;

namespace Host {

	/// <summary>
	/// The Settings screen's elements: the language row (also the first-run screen's), the audio, controls and
	/// quality elements, and the way back. They live under the HUD camera, since the pause menus open Settings too.
	/// </summary>
	public static class SettingsHud {

		static readonly Language[] languages = { Language.English, Language.German, Language.French, Language.Italian,
			Language.Spanish, Language.Catalan, Language.Russian, Language.Internet };

		public static void Build (Transform hud) {
			VD_HudMenuSettingsBackToMainMenu settingsBack = Hud.Textured<VD_HudMenuSettingsBackToMainMenu>("SettingsBackToMainMenu", hud, 0.1f, 0.08f, 64, 64);
			settingsBack.gameStateWhenPressed = GameState.MainMenu;
			Languages(hud);
			AudioHud.Build(hud);
			ConfigHud.Build(hud);
		}

		/// <summary>
		/// The language row of the first-run screen and of Settings; the Internet one carries the new-content badge.
		/// </summary>
		static void Languages (Transform hud) {
			Hud.Label("LanguagesLabel", hud, 0.5f, 0.62f);
			VD_HudElement[] buttons = new VD_HudElement[languages.Length];
			for (int i = 0; i < languages.Length; i++) {
				string name = "LanguageButton" + languages[i];
				VD_HudButtonSelectLanguage button = languages[i] == Language.Internet
					? Hud.Textured<VD_HudButtonSelectLanguageWithNewContent>(name, hud, 0.15f + i * 0.1f, 0.55f, 64, 48)
					: Hud.Textured<VD_HudButtonSelectLanguage>(name, hud, 0.15f + i * 0.1f, 0.55f, 64, 48);
				button.language = languages[i];
				button.normalNotSelected = new Mesh(name + "-normal", 64, 48);
				button.normalSelected = new Mesh(name + "-normalSelected", 64, 48);
				button.touchedNotSelected = new Mesh(name + "-touched", 64, 48);
				button.touchedSelected = new Mesh(name + "-touchedSelected", 64, 48);
				Hud.Marker(button, "Selected");
				if (languages[i] == Language.Internet)
					Hud.Marker(button, "NewContent");
				buttons[i] = button;
			}
			Hud.Row(buttons);
		}
	}
}
