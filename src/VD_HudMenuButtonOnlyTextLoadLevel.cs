/*
 * Loads another level from a text button in two steps linked by hasBeenActivated. A release, when
 * the loaded scene is not already LevelToLoad, restores normal time, stops effect sounds, fades in
 * a black loading overlay, fades out the song and raises the flag. Once the overlay is opaque,
 * Update clears the flag, force-hides both focus overlays, updates the profile's colour events,
 * saves and loads the level into mStateToLoad. Reset clears the flag and registers the press sound
 * with the world manager again.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadLevel : VD_HudText
{
	protected VD_GameWorldManager gameWorldManager;
	public GameState mStateToLoad;
	
	public string LevelToLoad;
	
	private VD_HudLoading hudLoading;
	private VD_ProfileManager profileManager;
	private VD_HudFocusPointDarkness hudFocusDarkness;
	private VD_HudFocusPointLightSpark hudFocusLightSpark;
	
	private bool hasBeenActivated;
	
	
	public VD_HudMenuButtonOnlyTextLoadLevel()
	{
		
	}

	public override void Initialize()
	{
		// The two focus overlays and the loading overlay are found by object name, so those names
		// must exist in the scene.
		hudFocusDarkness =  GameObject.Find("HudFocusPointDarkness").GetComponent(typeof(VD_HudFocusPointDarkness)) as VD_HudFocusPointDarkness;		
		hudFocusLightSpark = GameObject.Find("HudFocusPointLightSpark").GetComponent(typeof(VD_HudFocusPointLightSpark)) as VD_HudFocusPointLightSpark;
		
		hudLoading = GameObject.Find("HudLoading").GetComponent(typeof(VD_HudLoading)) as VD_HudLoading;
		
		profileManager = GameObject.FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
		gameWorldManager = GameObject.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;

		base.Initialize();
	}
	
	/***************************************************************************/
	public override void Reset()
	{
		base.Reset();
		
		gameWorldManager.PreventFxFromPausing(soundOnPressed, gameObject);
		
		hasBeenActivated = false;
	}

	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		// Pressing the button inside the target scene does nothing.
		if (isElementPressUpAndFingerReleased() && Application.loadedLevelName != LevelToLoad)
		{			
			Time.timeScale = 1.0f;
			
			audioManager.StopAllFxSounds();

			hudLoading.SetColor(LoadingColor.Black);
			hudLoading.Show(true, true);
			hasBeenActivated = true;
			gameWorldManager.FadeOutSong();
		}
	}
	
	/***************************************************************************/
	public override void Update()
	{
		base.Update();
		
		if (hasBeenActivated && hudLoading.IsOpaque())
		{
			// Cleared first so that the load starts only once.
			hasBeenActivated = false;
						
			hudFocusDarkness.ForceHide();
			hudFocusLightSpark.ForceHide();
						
			// Colour events are checked before saving, so the save includes them, and saving comes
			// before the level change.
			profileManager.CheckColorEventsClearedLevelsAndGetColors();
			
			profileManager.SaveGame();
			
			gameWorldManager.LoadLevel(LevelToLoad, false, mStateToLoad);
		}
	}	
}
