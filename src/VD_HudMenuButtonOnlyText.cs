/*
 * The text-only variant of the menu button. On release, this VD_HudText element switches the menu
 * manager to gameStateWhenPressed. Initialize finds the menu manager before running the base
 * initialisation.
 */
using UnityEngine;

/***************************************************************************/
public class VD_HudMenuButtonOnlyText : VD_HudText
{
	/***************************************************************************/
	protected VD_MenuManager menuManager;
	
	/// <summary>
	/// The target state is set per instance in the inspector.
	/// </summary>
	public GameState gameStateWhenPressed;
	
	/***************************************************************************/
	public VD_HudMenuButtonOnlyText()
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
