/*
 * A menu button that, on release, switches the menu manager to the game state set in
 * gameStateWhenPressed. Initialize finds the menu manager before running the base initialisation.
 */
using UnityEngine;

/***************************************************************************/
public class VD_HudMenuButton : VD_HudButton
{
	/***************************************************************************/
	protected VD_MenuManager menuManager;
	
	/// <summary>
	/// The target state is set in the inspector. Subclasses that override the effects step without
	/// calling the base skip this change.
	/// </summary>
	public GameState gameStateWhenPressed;
	
	/***************************************************************************/
	public VD_HudMenuButton()
	{
		
	}

	/***************************************************************************/
	public override void Initialize()
	{		
		menuManager = GameObject.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		
		base.Initialize();
	}

	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (isElementPressUpAndFingerReleased())
		{				
			menuManager.SetGameState(gameStateWhenPressed);
		}
	}
}
