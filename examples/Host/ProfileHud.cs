/*
 * Every screen is made of 320 by 48 slot buttons from Slot and text buttons from MenuScene.Button,
 * all at the scene root. Describe reads the selected profile back through the profile manager for
 * the state print.
 */
using System.Linq;
using UnityEngine;

namespace Host {

	/// <summary>
	/// The Menu scene's profile screens: name input, profile selection and the delete confirmation.
	/// </summary>
	public static class ProfileHud {

		public static void Build () {
			// The name-input and delete screens each show one slot button fixed to slot number 0;
			// only the selection screen has one button per slot, 0 to 2.
			Slot("ProfileToInputName", 0.5f, 0.5f, 0);
			Hud.Label("InputProfileNameLabel", null, 0.5f, 0.65f);
			MenuScene.Button("BackToMainMenu", 0.5f, 0.3f, GameState.MainMenu);

			VD_HudButtonProfile[] slots = { Slot("Profile0", 0.5f, 0.7f, 0), Slot("Profile1", 0.5f, 0.6f, 1), Slot("Profile2", 0.5f, 0.5f, 2) };
			VD_HudMenuButtonOnlyText back = MenuScene.Button("SelectProfileBackToMainMenu", 0.35f, 0.3f, GameState.MainMenu);
			VD_HudMenuButtonOnlyText delete = MenuScene.Button("DeleteProfileButton", 0.65f, 0.3f, GameState.DeleteProfileConfirmation);
			Hud.Column(slots[0], slots[1], slots[2], back);
			Hud.Row(back, delete);

			Slot("ProfileToConfirmDelete", 0.5f, 0.55f, 0);
			// Both answers on the delete question return to the profile selection.
			Hud.Row(MenuScene.Button("DeleteProfileYes", 0.4f, 0.35f, GameState.SelectProfileMenu), MenuScene.Button("DeleteProfileNo", 0.6f, 0.35f, GameState.SelectProfileMenu));
			Hud.Textured<VD_HudElementTextured>("ConfirmEraseProfileIcon", null, 0.5f, 0.75f, 96, 96).isTouchable = false;
			Hud.Label("ConfirmEraseProfileLabel", null, 0.5f, 0.45f);
		}

		static VD_HudButtonProfile Slot (string name, float x, float y, int slot) {
			VD_HudButtonProfile button = Hud.Textured<VD_HudButtonProfile>(name, null, x, y, 320, 48);
			Hud.Label(button.transform, "");
			button.profileSlotNumber = slot;
			return button;
		}

		/// <summary>
		/// Owned colours print in the order of this array: blue, eraser, green, brown, red, yellow.
		/// </summary>
		static readonly GameEvent[] colours = { GameEvent.GetBlueColor, GameEvent.GetEraserColor, GameEvent.GetGreenColor, GameEvent.GetBrownColor,
			GameEvent.GetRedColor, GameEvent.GetYellowColor };

		/// <summary>
		/// The selected profile, its level and the colours it has, for the host's state print.
		/// </summary>
		public static string[] Describe () {
			VD_ProfileManager profiles = Object.FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
			// No profile manager means no profile line.
			if (profiles == null)
				return new string[0];
			// Each owned event name loses its first three letters and the word Color, so
			// GetEraserColor prints as Eraser; if none is owned, a dash is printed.
			string owned = string.Join(" ", colours.Where(profiles.EventHappened).Select(e => e.ToString().Substring(3).Replace("Color", "")));
			return new[] { "  profile: slot " + profiles.GetSelectedProfileNumber() + " \"" + profiles.GetCurrentProfileName() + "\" level " + profiles.GetSelectedProfileLevel()
				+ (profiles.IsProfileEmpty(profiles.GetSelectedProfileNumber()) ? " (empty)" : "") + " | colours " + (owned.Length > 0 ? owned : "-")
				+ (profiles.EventHappened(GameEvent.StartedGame) ? " | started" : "") };
		}
	}
}
