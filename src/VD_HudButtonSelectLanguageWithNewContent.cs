/*
 * Adds a "new content" marker to a language button, shown only while the Internet language is
 * unlocked but the TriedInternetLanguage event has not happened yet. Once that event has happened,
 * each frame's effects step and removal from the HUD clear the HasViewedInternetLanguage
 * unviewed-settings entry, and the effects step also hides the marker. Base.Initialize runs first
 * so the inherited managers exist before the child marker is looked up.
 */
using UnityEngine;


public class VD_HudButtonSelectLanguageWithNewContent : VD_HudButtonSelectLanguage
{
	private GameObject mNewContent;
	
	public VD_HudButtonSelectLanguageWithNewContent()
	{
		
	}
	
	public override void Initialize()
	{
		base.Initialize();
		mNewContent = transform.FindChild("NewContent").gameObject;
	}
	
	public override void OnAddedToHudManager ()
	{
		base.OnAddedToHudManager ();
		
		if (!textManager.HasUnlockedInternetLanguage())
		{
			mNewContent.renderer.enabled = false;
		} else if (!gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage)) {
			mNewContent.renderer.enabled = true;
		} else {
			mNewContent.renderer.enabled = false;
		}
	}
	
	public override void OnRemovedFromHudManager ()
	{
		base.OnRemovedFromHudManager ();
		mNewContent.renderer.enabled = false;
	
		if (gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage))
		{
			gameWorldManager.RemoveUnviewedSettingsHappened(SettingsUnviewedElements.HasViewedInternetLanguage);
		}
	}
	
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects ();
		
		if (gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage))
		{
			gameWorldManager.RemoveUnviewedSettingsHappened(SettingsUnviewedElements.HasViewedInternetLanguage);
			mNewContent.renderer.enabled = false;
		}
	}
}
