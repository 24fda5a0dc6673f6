/*
 * A toggle bound to the world manager's render-to-texture paintings setting. Reset takes its
 * starting state from that setting, and each toggle calls Activate or Deactivate. When the toggle
 * is added, right navigation goes to the back button for the menu or the pause context.
 */
using System;
using UnityEngine;

public class VD_HudRenderToTexturePaintings : VD_HudOnOffToggle
{
	private VD_GameWorldManager mGameWorldManager;
	private VD_MenuManager mMenuManager;

	public override void Initialize()
	{
		base.Initialize();
		this.mGameWorldManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager);
		this.mMenuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		this.mRightHudElement = this.hudManager.GetHudElement(this.GetBackToSettingsName());
	}

	protected override bool ResetIsDisabled()
	{
		return false;
	}

	protected override bool ResetIsOn()
	{
		// Needs mGameWorldManager, which is only set after base.Initialize has returned.
		return this.mGameWorldManager.GetRenderToTexturePaintingsActive();
	}

	protected override void SetOn()
	{
		base.SetOn();
		this.mGameWorldManager.ActivateRenderToTexturePaintings();
	}

	protected override void SetOff()
	{
		base.SetOff();
		this.mGameWorldManager.DeactivateRenderToTexturePaintings();
	}

	/// <summary>
	/// A state in menu mode returns the main-menu quality back button; any other state returns the
	/// pause variant.
	/// </summary>
	private string GetBackToSettingsName()
	{
		if (this.mMenuManager.IsMenuMode(this.mMenuManager.GetGameState()))
		{
			return "QualitySettingsBackToSettings";
		}
		return "PauseQualityOptionsBackToPauseSettings";
	}
}
