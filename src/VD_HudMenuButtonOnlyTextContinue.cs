using UnityEngine;

/// <summary>
/// The main menu's Continue: opens the level selector on the world of the level the profile reached.
/// </summary>
public class VD_HudMenuButtonOnlyTextContinue : VD_HudMenuButtonOnlyText
{
	public override void ApplyHudElementEffects()
	{
		// The world is known only when released, from the level reached by then.
		if (isElementPressUpAndFingerReleased())
		{
			gameStateWhenPressed = menuManager.GetDefaultSelectLevelState();
		}
		
		base.ApplyHudElementEffects();
	}
}
