/*
 * Arrow buttons that step the resolution index of the scene's VD_HudScreenResolutionApply on
 * release, wrapping at both ends. Left steps back; otherwise the button steps forward.
 */
using System;
using UnityEngine;

public class VD_HudScreenResolutionButton : VD_HudButton
{
	private VD_HudScreenResolutionApply applyButton;
	public bool Left;

	public override void Initialize()
	{
		base.Initialize();
		// FindObjectOfType returns only one instance, so every arrow drives the same apply button.
		this.applyButton = (UnityEngine.Object.FindObjectOfType(typeof(VD_HudScreenResolutionApply)) as VD_HudScreenResolutionApply);
	}

	public override void Reset()
	{
		base.Reset();
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		if (this.isElementPressUpAndFingerReleased())
		{
			if (this.Left)
			{
				this.SetPreResolution();
			}
			else
			{
				this.SetNextResolution();
			}
		}
	}

	public override void SetTouched(bool touched)
	{
		base.SetTouched(touched);
	}

	private void SetNextResolution()
	{
		// With 5 resolutions, index 4 becomes (4 + 1) % 5 = 0; an empty list makes the modulo
		// divide by zero.
		int index = (this.applyButton.GetCurrentIndexResolution() + 1) % VD_ConfigurationManager.GetInstance().GetResolutions().Length;
		this.applyButton.SetCurrentIndexResolution(index);
	}

	private void SetPreResolution()
	{
		// Index 0 gives -1, which wraps to the last entry, for example 4 when there are 5
		// resolutions.
		int index = this.applyButton.GetCurrentIndexResolution() - 1;
		if (index < 0)
		{
			index = VD_ConfigurationManager.GetInstance().GetResolutions().Length - 1;
		}
		this.applyButton.SetCurrentIndexResolution(index);
	}
}
