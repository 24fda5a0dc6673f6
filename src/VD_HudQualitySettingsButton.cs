/*
 * Opens the quality options, choosing the main-menu or the pause variant from IsMenuMode of the
 * current state. When the button is added, the same test picks which back button the down and
 * right navigation lead to.
 */
using UnityEngine;

public class VD_HudQualitySettingsButton : VD_HudMenuButtonWithText
{
	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		if (this.menuManager.IsMenuMode(this.menuManager.GetGameState()))
		{
			this.mDownHudElement = this.hudManager.GetHudElement("SettingsBackToMainMenu");
			this.mRightHudElement = this.hudManager.GetHudElement("SettingsBackToMainMenu");
		}
		else
		{
			this.mDownHudElement = this.hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
			this.mRightHudElement = this.hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
		}
	}

	public override void ApplyHudElementEffects()
	{
		// Does not call the base effects, so touch, click sound and the state switch are all
		// handled here; gameStateWhenPressed is not used.
		this.SetTouched(this.isElementActivated());
		if (this.isElementPressDown())
		{
			this.PlaySound();
		}
		if (this.isElementPressUpAndFingerReleased())
		{
			if (this.menuManager.IsMenuMode(this.menuManager.GetGameState()))
			{
				this.menuManager.SetGameState(GameState.QualityOptions);
			}
			else
			{
				this.menuManager.SetGameState(GameState.PauseQualityOptions);
			}
		}
	}
}
