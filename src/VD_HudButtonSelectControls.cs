/*
 * Picks the HUD control mode, with one button per mode. Each button carries a hudMode value and a
 * sprite overlay, and the overlay is white when its mode is the current one and dimmed otherwise.
 * Activating a button whose mode is not already current sets the HUD mode, then asks both sibling
 * toggles to update their touched state from the new mode, so the previously active one turns off.
 * The overlay's visibility follows being added to or removed from the HUD manager and Show/Hide.
 * Initialize must run before OnAddedToHudManager, because it finds the overlay sprite.
 */
using UnityEngine;

/***************************************************************************/
public class VD_HudButtonSelectControls : VD_HudButton
{
	/***************************************************************************/
	public HudMode hudMode;
	
	/// <summary>
	/// The sibling toggles. If the inspector leaves them empty, they are looked up by object name,
	/// and one of them may be this button itself.
	/// </summary>
	public VD_HudButtonSelectControls accelerometerToggle;
	public VD_HudButtonSelectControls twoFingersToggle;
	
	private VD_GraphicsSprite spriteOverButton;
	
	/// <summary>
	/// The default multiplier halves red, green and blue and keeps alpha, which dims the overlay of
	/// an unselected mode.
	/// </summary>
	public Color colorMultiplierWhenNotSelected = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	
	/***************************************************************************/
	public VD_HudButtonSelectControls()
	{
		
	}

	/***************************************************************************/
	public override void Initialize()
	{
		if (accelerometerToggle == null)
			accelerometerToggle = GameObject.Find("ControlsButtonAccelerometer").GetComponent(typeof(VD_HudButtonSelectControls)) as VD_HudButtonSelectControls;
		
		if (twoFingersToggle == null)
			twoFingersToggle = GameObject.Find("ControlsButtonTwoFingers").GetComponent(typeof(VD_HudButtonSelectControls)) as VD_HudButtonSelectControls;
		
		// GetComponentInChildren also searches this object itself, so the first sprite found here
		// or under it becomes the overlay.
		spriteOverButton = GetComponentInChildren<VD_GraphicsSprite>();
		spriteOverButton.Initialize();
		// The overlay stays hidden until the button is added to the HUD.
		spriteOverButton.renderer.enabled = false;
		
		base.Initialize();
	}
	
	/***************************************************************************/
	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		
		spriteOverButton.renderer.enabled = true;
		spriteOverButton.SetAnimation("Idle");
		
		// The colour is set directly here because SetTouched below only recolours on a change of
		// touched state, and without this a stale isTouched could leave the wrong colour.
		if (hudManager.GetHudMode() == hudMode)
		{
			spriteOverButton.SetColor(Color.white);
		}
		else
		{
			spriteOverButton.SetColor(colorMultiplierWhenNotSelected);
		}

		// Keeps the overlay animating while the game is paused.
		spriteOverButton.pauseSpriteOnPause = false;
			
		SetTouched(hudManager.GetHudMode() == hudMode);
	}
	
	/***************************************************************************/
	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		
		spriteOverButton.renderer.enabled = false;
	}

	/***************************************************************************/
	public override void SetTouched(bool touched)
	{
		// Recolours only on a real transition. Base.SetTouched at the end then stores the new
		// state, and the next call compares against that stored state.
		if (touched)
		{
			if (!isTouched)
			{
				spriteOverButton.SetColor(Color.white);
				
			}
		}
		else
		{
			if (isTouched)
			{
				spriteOverButton.SetColor(colorMultiplierWhenNotSelected);
			}
		}
		
		base.SetTouched(touched);		
	}
	
	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		// Skipping the mode that is already current avoids resetting the HUD mode and refreshing
		// both toggles on every activation.
		if (isElementActivated() && hudManager.GetHudMode() != hudMode)
		{			
			hudManager.SetHudMode(hudMode);
			
			// Both toggles are refreshed from the manager's mode rather than from this button. For
			// example, pressing two-fingers turns accelerometer off and two-fingers on.
			accelerometerToggle.SetTouched(hudManager.GetHudMode() == accelerometerToggle.hudMode);
			twoFingersToggle.SetTouched(hudManager.GetHudMode() == twoFingersToggle.hudMode);
		}
		
		// The press sound plays on every press-down, even when the mode is already current.
		if (isElementPressDown())
		{
			PlaySound();
		}
	}
	
	/***************************************************************************/
	public override void Hide()
	{
		spriteOverButton.renderer.enabled = false;
		base.Hide();
	}
	
	/***************************************************************************/
	public override void ForceHide()
	{
		spriteOverButton.renderer.enabled = false;
		base.ForceHide();
	}

	/***************************************************************************/
	public override void Show()
	{
		spriteOverButton.renderer.enabled = true;
		base.Show();
	}
}
