/*
 * Moves the level-select background toward moveDirection when the button is released. Side moves
 * happen only when the background is currently centred and the target world is not locked by the
 * demo. Keyboard navigation triggers the same click: when the button becomes selected, or focus
 * tries to move while it is selected, and the last direction pressed matches the button's side,
 * DoClick(2) is called. AllLockedWorld maps levelNumber to a world by its hundreds and allows the
 * move if any demo level belongs to that world.
 */
using UnityEngine;

public class VD_HudChangeSelectLevelWorld : VD_HudMenuButton
{
	public VD_HudMenuBackgroundController menuBackgroundController;
	public BackgroundMoveDirection moveDirection;
	
	public bool force;
	/// <summary>
	/// Read only by AllLockedWorld, which takes the world from the hundreds of this number.
	/// </summary>
	public int levelNumber;
	private VD_GameWorldManager gameWorldManager;

	public VD_HudChangeSelectLevelWorld()
	{
		
	}

	public override void Initialize()
	{
		gameWorldManager = GameObject.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		base.Initialize();
	}

	public override void SetSelected (bool selected)
	{
		base.SetSelected (selected);
		
		// A keyboard arrival on the left button with a last move of Left clicks it straight away,
		// and likewise for Right. The centre button never clicks here.
		if (selected && hudManager.GetKeyboardPressed(true))
		{
			if (moveDirection == BackgroundMoveDirection.ToLeftLevel && hudManager.GetLastDirectionMove() == THudDirections.Left)
			{
				DoClick(2);
			}
			

			if (moveDirection == BackgroundMoveDirection.ToRightLevel && hudManager.GetLastDirectionMove() == THudDirections.Right)
			{
				DoClick(2);
			}
		}
	}
	
	public override void OnTryToMoveFocus()
	{
		base.OnTryToMoveFocus();

		if (isSelected && hudManager.GetKeyboardPressed(true))
		{
			if (moveDirection == BackgroundMoveDirection.ToLeftLevel && hudManager.GetLastDirectionMove() == THudDirections.Left)
			{
				DoClick(2);
			}
			

			if (moveDirection == BackgroundMoveDirection.ToRightLevel && hudManager.GetLastDirectionMove() == THudDirections.Right)
			{
				DoClick(2);
			}
		}
	}
	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{		
		// The base is not called here, so the inherited gameStateWhenPressed is never applied by
		// this button.
		if (isElementPressUpAndFingerReleased())
		{				
			switch(moveDirection)
			{
				case BackgroundMoveDirection.ToCenter:
					
					// Returning to the centre has no guard, and its time comes from the
					// controller's own calculation.
					menuBackgroundController.MoveToCenter(force, TransitionInfo.Complete, menuBackgroundController.CalculateTransitionTimeToReturnToCenter());
					
					break;
				case BackgroundMoveDirection.ToLeftLevel:
					
					// A side move starts only from the centre, so a new press cannot break a
					// transition already running, and never into a world the demo locks.
					if (menuBackgroundController.GetBackgroundMoveDirection() == BackgroundMoveDirection.ToCenter && !AllLockedWorld())
					{
						menuBackgroundController.MoveToLeft(force, menuBackgroundController.defaultTransitionTime);
					}
					
					break;
				case BackgroundMoveDirection.ToRightLevel:
										
					if (menuBackgroundController.GetBackgroundMoveDirection() == BackgroundMoveDirection.ToCenter && !AllLockedWorld())
					{
						menuBackgroundController.MoveToRight(force, menuBackgroundController.defaultTransitionTime);
					}
					
					break;
				default:
					break;
			}
		}
	}

	private bool AllLockedWorld()
	{
		// Outside the demo, no world is locked.
		if (!gameWorldManager.isDemo)
			return false;
		
		// Branches are checked from the top, so a value is matched to the first range it exceeds.
		// For example, 305 checks world 3, and a value of 200 falls into the range above 100 and
		// checks world 1.
		if(levelNumber > 500)
		{
			for(int i = 0; i < gameWorldManager.demoLevels.Length; i++)
			{
				// Integer division gives the demo level's world: 302 / 100 = 3. One demo level in
				// the world is enough to unlock it.
				if(gameWorldManager.demoLevels[i] / 100 == 5)
				{
					return false;
				}
			}
		}
		else if(levelNumber > 400)
		{
			for(int i = 0; i < gameWorldManager.demoLevels.Length; i++)
			{
				if(gameWorldManager.demoLevels[i] / 100 == 4)
				{
					return false;
				}
			}
		}
		else if(levelNumber > 300)
		{
			for(int i = 0; i < gameWorldManager.demoLevels.Length; i++)
			{
				if(gameWorldManager.demoLevels[i] / 100 == 3)
				{
					return false;
				}
			}
		}
		else if(levelNumber > 200)
		{
			for(int i = 0; i < gameWorldManager.demoLevels.Length; i++)
			{
				if(gameWorldManager.demoLevels[i] / 100 == 2)
				{
					return false;
				}
			}
		}
		else if(levelNumber > 100)
		{
			for(int i = 0; i < gameWorldManager.demoLevels.Length; i++)
			{
				if(gameWorldManager.demoLevels[i] / 100 == 1)
				{
					return false;
				}
			}
		}

		// Reached in the demo when no demo level matches, and also for levelNumber 100 or less,
		// which never enters a branch.
		return true;
	}
}
