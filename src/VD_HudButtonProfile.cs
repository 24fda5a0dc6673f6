using UnityEngine;

/// <summary>
/// HUD button of one profile slot: its "AssociatedText" shows the slot's name and level, or
/// nothing for an empty slot.
/// </summary>
public class VD_HudButtonProfile : VD_HudButtonWithText {

	public int profileSlotNumber;

	private VD_ProfileManager profileManager;

	public override void Initialize () {
		profileManager = FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
		base.Initialize();
	}

	// The slot is read each time the button is added, since the menu sets profileSlotNumber first.
	public override void OnAddedToHudManager () {
		base.OnAddedToHudManager();
		if (profileManager.IsProfileEmpty(profileSlotNumber)) {
			SetText(string.Empty);
		}
		else {
			SetText(profileManager.GetProfileName(profileSlotNumber) + " " + profileManager.GetProfileLevel(profileSlotNumber));
		}
	}

	// Only displays the slot from now on: never pressed nor focused.
	public void Disable () {
		isTouchable = false;
	}
}
