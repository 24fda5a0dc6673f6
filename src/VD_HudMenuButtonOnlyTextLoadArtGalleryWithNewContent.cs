/*
 * An art gallery entry that extends the level-loading text button with a blocked state and a "new
 * content" marker. On being added to the HUD, it is enabled only outside the demo and with at
 * least one gallery unlocked. It then shows the marker when unviewed galleries remain. Otherwise
 * it becomes untouchable and draws its text in BlockedColor. While blocked, SetTouched and
 * SetSelected stop forwarding to the base and apply the blocked look at most once.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent : VD_HudMenuButtonOnlyTextLoadLevel
{
	private GameObject mNewContent;
	private VD_GameWorldManager mWorldManager;
	/// <summary>
	/// mBlocked says whether the entry is blocked. mHasBlocked records that the blocked look is
	/// already applied, so repeated touch or select calls do not reapply it.
	/// </summary>
	private bool mBlocked;
	private bool mHasBlocked;
	
	/// <summary>
	/// The default dims the text to 22 percent grey at full opacity.
	/// </summary>
	public Color BlockedColor = new Color(0.22f, 0.22f, 0.22f, 1.0f);
	
	public VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent()
	{
		
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		mWorldManager = GameObject.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		mNewContent = transform.FindChild("NewContent").gameObject;
	}
	
	public override void SetTouched (bool touched)
	{
		// While blocked, touch changes are swallowed, so the text never shows the touched look.
		if (mBlocked)
		{
			if (!mHasBlocked)
			{
				mHasBlocked = true;
				
				SetBlockedText();
			}
		}
		else
		{
			base.SetTouched(touched);
		}
	}
	
	public override void SetSelected (bool selected)
	{
		if (mBlocked)
		{
			if (!mHasBlocked)
			{
				mHasBlocked = true;
				
				SetBlockedText();
			}
		}
		else
		{
			base.SetSelected(selected);
		}
	}
	
	public override void UpdateText ()
	{
		if (mBlocked)
		{
			if (!doNotLoadText)
			{
				    // The text comes from the current scene's text pack unless a custom pack is
				    // set.
				    if(!useCustomTextPack)
						textToWrite = textManager.GetText(Application.loadedLevelName, textID);
					else
						textToWrite = textManager.GetText(textPackID, textID);
				
				// The font and size follow the selected language only when changeFontForRussian is
				// set, and are fixed to English otherwise.
				if (changeFontForRussian)
				{	
					textMesh.font = textManager.GetSelectedLanguageFont();
					textMesh.renderer.material = textMesh.font.material;
					textMesh.characterSize = textManager.GetSelectedLanguageSizeFactor();
				}
				else
					{
					textMesh.font = textManager.GetLanguageFont(Language.English);
					textMesh.renderer.material = textMesh.font.material;
					textMesh.characterSize = textManager.GetLanguageSizeFactor(Language.English);				
					}
					
					
				// The colour is set after the material is replaced, because assigning the font's
				// material would otherwise override it.
				textMesh.renderer.material.color = BlockedColor;
				
				// A missing text entry shows "ERROR", so a gap is visible instead of failing.
				if(textToWrite != null)
		           SetText(textToWrite.GetText());
				else
					SetText("ERROR");
				
				meshDimensions = CalculateMeshDimensions();
				RecalculateHudQuad();
			}
		}
		else
		{
			base.UpdateText();
		}
	}
	
	private void SetBlockedText()
	{
		// The Russian normal font is used only when Russian is selected and the font change is
		// allowed.
		if (textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian)
		{
			textMesh.font = textManager.NormalFontRussian;
			textMesh.renderer.material = textManager.NormalMaterialRussian;
		}
		else
		{
			textMesh.font = textManager.NormalFont;
			textMesh.renderer.material = textManager.NormalFontMaterial;
		}
		
		textMesh.renderer.material.color = BlockedColor;
	}
	
	public override void OnAddedToHudManager ()
	{
		base.OnAddedToHudManager ();
		
		// Both conditions are needed to unblock: at least one unlocked gallery and not the demo.
		if (mWorldManager.GetUnlockedArtGalleryCount() > 0 && !mWorldManager.isDemo)
		{
			if (mWorldManager.GetUnviewedArtGalleryCount() > 0)
			{
				mNewContent.renderer.enabled = true;
			}
			else
			{
				mNewContent.renderer.enabled = false;
			}
			
			mBlocked = false;
			// Marks the blocked look as done, and the blocked branch resets it to false so the
			// look is applied once after blocking.
			mHasBlocked = true;
			isTouchable = true;
		}
		else
		{
			mHasBlocked = false;
			mBlocked = true;
			// Untouchable while blocked.
			isTouchable = false;

			mNewContent.renderer.enabled = false;
		}
	}
	
	public override void OnRemovedFromHudManager ()
	{
		base.OnRemovedFromHudManager ();
		
		mNewContent.renderer.enabled = false;
	}
}
