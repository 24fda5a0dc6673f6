/*
 * Holds the pending screen resolution index and applies it through VD_ConfigurationManager when a
 * press is released. The "DisplayLabel" element shows the choice as width x height.
 * VD_HudScreenResolutionButton changes the index through SetCurrentIndexResolution. Reset reloads
 * the index from the configuration manager, so an unapplied choice is dropped.
 */
using System;
using UnityEngine;

public class VD_HudScreenResolutionApply : VD_HudButtonWithText
{
	protected VD_MenuManager menuManager;
	private bool mInit;
	private VD_HudElement mResolutionText;
	private int mIndexResolution;

	public override void Initialize()
	{
		this.menuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		this.mInit = false;
		this.mIndexResolution = VD_ConfigurationManager.GetInstance().GetCurrentIndexResolution();
		// The label update needs hudManager lookups, so it is done only once the button is on the
		// HUD.
		if (this.isAddedToHudManager)
		{
			this.UpdateResolutionLabel();
		}
	}

	public override void ApplyHudElementEffects()
	{
		// On the first effects pass after each Reset, menu-mode states other than
		// PauseMinigameSettingsMenu set the right auxiliary navigation to the quality back button.
		if (!this.mInit)
		{
			if (this.menuManager.IsMenuMode(this.menuManager.GetGameState()))
			{
				if (this.menuManager.GetGameState() == GameState.PauseMinigameSettingsMenu)
				{
					print("ERRRRROOROROROR");
				}
				else
				{
					this.mRightAuxHudElement = this.hudManager.GetHudElement("QualitySettingsBackToSettings");
				}
			}

			this.mInit = true;
		}
		base.ApplyHudElementEffects();
		if (this.isElementPressUpAndFingerReleased())
		{
			VD_ConfigurationManager.GetInstance().ApplyResolution(this.mIndexResolution);
		}
	}

	public int GetCurrentIndexResolution()
	{
		return this.mIndexResolution;
	}

	public void SetCurrentIndexResolution(int index)
	{
		this.mIndexResolution = index;
		this.UpdateResolutionLabel();
	}

	public override void SetTouched(bool touched)
	{
		base.SetTouched(touched);
	}

	/// <summary>
	/// The label element is cached on first find. The index must lie within GetResolutions; for
	/// example, an entry of 1280 by 720 shows "1280 x 720".
	/// </summary>
	private void UpdateResolutionLabel()
	{
		if (this.hudManager.HasHudElement("DisplayLabel"))
		{
			if (!this.mResolutionText)
			{
				this.mResolutionText = this.hudManager.GetHudElement("DisplayLabel");
			}
			this.mResolutionText.GetComponent<VD_HudButtonWithText>().SetText(
				VD_ConfigurationManager.GetInstance().GetResolutions()[this.mIndexResolution].width +
				" x " +
				VD_ConfigurationManager.GetInstance().GetResolutions()[this.mIndexResolution].height);
		}
	}
}
