/*
 * A text button that, on the frame its press is released with the finger lifted, asks the scene's
 * VD_MenuManager to switch to the GameState chosen in gameStateWhenPressed.
 */
using System;
using UnityEngine;

public class VD_HudMenuButtonWithText : VD_HudButtonWithText
{
	protected VD_MenuManager menuManager;
	public GameState gameStateWhenPressed;

	public override void Initialize()
	{
		this.menuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		if (this.isElementPressUpAndFingerReleased())
		{
			this.menuManager.SetGameState(this.gameStateWhenPressed);
		}
	}
}
