/*
 * A back button that, once its press is released, tells the scene's VD_MenuManager to switch to
 * the GameState set in gameStateWhenPressed, such as the main menu.
 */
using System;
using UnityEngine;

public class VD_HudMenuSettingsBackToMainMenu : VD_HudButton
{
	protected VD_MenuManager menuManager;
	public GameState gameStateWhenPressed;
	private bool mInit;

	public override void Initialize()
	{
		this.menuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		this.mInit = false;
	}

	public override void ApplyHudElementEffects()
	{
		if (!this.mInit)
		{
			this.mInit = true;
		}
		base.ApplyHudElementEffects();
		if (this.isElementPressUpAndFingerReleased())
		{
			this.menuManager.SetGameState(this.gameStateWhenPressed);
		}
	}
}
