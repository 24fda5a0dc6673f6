/*
 * Resets the current level from a HUD button in two steps that share the hasBeenActivated flag. A
 * release first restores normal time, stops effect sounds, fades in a black loading overlay and
 * cancels any level change in progress. Later, once the overlay is fully opaque, Update restores
 * the pre-pause game state, unpauses and returns to the last checkpoint. Initialize has to run
 * before either step, because both use the managers and the overlay it looks up.
 */
using UnityEngine;

/***************************************************************************/
public class VD_HudButtonResetLevelMinigame : VD_HudButton
{
	/***************************************************************************/
	protected VD_GameWorldManager gameWorldManager;
	protected VD_MenuManager menuManager;
	protected VD_HudLoading hudLoading;

	/// <summary>
	/// Set on release and cleared in Update, so the reset waits for the overlay to cover the
	/// screen.
	/// </summary>
	private bool hasBeenActivated;
	
	/***************************************************************************/
	public VD_HudButtonResetLevelMinigame()
	{
		
	}

	/***************************************************************************/
	public override void Initialize()
	{		
		menuManager = GameObject.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		gameWorldManager = GameObject.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		
		// The overlay is found by the object name "HudLoading", so the scene must contain an
		// object with that exact name.
		hudLoading = GameObject.Find("HudLoading").GetComponent(typeof(VD_HudLoading)) as VD_HudLoading;
		
		base.Initialize();
	}

	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		if (isElementPressUpAndFingerReleased())
		{				
			Time.timeScale = 1.0f;
			audioManager.StopAllFxSounds();
			hudLoading.SetColor(LoadingColor.Black);
			hudLoading.Show(true, false);
			hasBeenActivated = true;

			// A level change may not be running, so the lookup can return null, and the cancel
			// call is skipped in that case.
			VD_LogicChangeLevel logicChangeLevel = GameObject.FindObjectOfType(typeof(VD_LogicChangeLevel)) as VD_LogicChangeLevel;
			
			if(logicChangeLevel)
				logicChangeLevel.CancelChangeLevel();
		}
	}

	/***************************************************************************/
	public override void Reset()
	{
		base.Reset();
		// Registers the press sound with the world manager again on every reset, against the
		// manager's pause handling.
		gameWorldManager.PreventFxFromPausing(soundOnPressed, gameObject);
	}

	/***************************************************************************/
	public override void Update()
	{
		base.Update();
		
		// Cleared first, so the reset runs once.
		if (hasBeenActivated && hudLoading.IsOpaque())
		{
			hasBeenActivated = false;
			// Order matters: the saved state is restored and the world unpaused before the
			// checkpoint reset runs.
			menuManager.SetGameStateBeforePause();
			gameWorldManager.Unpause();
			gameWorldManager.ResetAndReturnToLastCheckPoint(true);
		}
	}	
}
