/*
 * The minigames entry of the level-loading text button. It always opens in ExtrasMenu and shows a
 * "new content" marker while unviewed minigames remain.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadMinigamesWithNewContent : VD_HudMenuButtonOnlyTextLoadLevel
{
	private GameObject mNewContent;
	
	public VD_HudMenuButtonOnlyTextLoadMinigamesWithNewContent()
	{
		
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		
		// Set after base.Initialize, so it overrides any state set in the inspector.
		mStateToLoad = GameState.ExtrasMenu;
		mNewContent = transform.FindChild("NewContent").gameObject;
	}
	
	public override void OnAddedToHudManager ()
	{
		base.OnAddedToHudManager ();
		if (gameWorldManager.GetUnviewedMinigameCount() > 0)
		{
			mNewContent.renderer.enabled = true;
		}
		else
		{
			mNewContent.renderer.enabled = false;
		}
	}
	
	public override void OnRemovedFromHudManager ()
	{
		base.OnRemovedFromHudManager ();
		mNewContent.renderer.enabled = false;
	}
}
