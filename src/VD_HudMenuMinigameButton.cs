/*
 * A menu button that switches to gameStateWhenPressed on release. On its first effects pass after
 * Initialize, it points both up and left navigation at the "ApplyResolution" element when that
 * element exists.
 */
using System;
using UnityEngine;

public class VD_HudMenuMinigameButton : VD_HudButton
{
	protected VD_MenuManager menuManager;
	public GameState gameStateWhenPressed;
	private bool mInit;

	public override void Initialize()
	{
		this.menuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
		this.mInit = false;
		base.Initialize();
	}

	public override void ApplyHudElementEffects()
	{
		// mInit is cleared only in Initialize, so this lookup runs once per Initialize, on the
		// first frame that effects are applied, rather than on every frame.
		if (!this.mInit)
		{
			if (this.hudManager.GetHudElement("ApplyResolution"))
			{
				this.mUpHudElement = this.hudManager.GetHudElement("ApplyResolution");
				this.mLeftHudElement = this.hudManager.GetHudElement("ApplyResolution");
			}
			this.mInit = true;
		}
		base.ApplyHudElementEffects();
		if (this.isElementPressUpAndFingerReleased())
		{
			this.menuManager.SetGameState(this.gameStateWhenPressed);
		}
	}
}
