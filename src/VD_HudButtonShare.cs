/*
 * Toggles the display of three share-related HUD elements. Each release adds or removes the rate,
 * Facebook and Twitter buttons by name.
 */
using UnityEngine;

public class VD_HudButtonShare : VD_HudButton
{
	private bool mPulsado;
	
	public VD_HudButtonShare()
	{
		
	}
	
	/***************************************************************************/
	public override void Initialize()
	{
		base.Initialize();
		mPulsado = false;
	}
	
	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		if (isElementPressUpAndFingerReleased())
		{				
			if (!mPulsado) {
				hudManager.AddHudElement("RateApplicationButton");
				hudManager.AddHudElement("FacebookButton");
				hudManager.AddHudElement("TwitterButton");
			} else {
				hudManager.RemoveHudElement("RateApplicationButton");
				hudManager.RemoveHudElement("FacebookButton");
				hudManager.RemoveHudElement("TwitterButton");
			}
			
			// Flips after acting, so releases alternate between adding and removing, starting with
			// adding after Initialize.
			mPulsado = !mPulsado;
		}
	}
}
