/*
 * A text-only menu button that can be greyed out as blocked and that shows a "NewContent" child
 * marker for unseen items. The blocked state and the marker are decided only in
 * OnAddedToHudManager, from the world manager's unlock, event and viewed flags, and they depend on
 * the Button type. While the button is blocked, touch and selection calls never reach the base
 * class. Instead, the first such call after each block applies the blocked font and tint once,
 * guarded by mHasBlocked. Initialize must run before OnAddedToHudManager, because mWorldManager
 * and mNewContent are looked up there.
 */
using System;

public class VD_HudMenuButtonOnlyTextWithNewContent : VD_HudMenuButtonOnlyText
{
	/// <summary>
	/// Dark grey tint put on the text material whenever the button is blocked; it overrides the
	/// active and inactive colours.
	/// </summary>
	public UnityEngine.Color BlockedColor = new UnityEngine.Color(0.22f, 0.22f, 0.22f, 1f);
	private UnityEngine.GameObject mNewContent;
	private VD_GameWorldManager mWorldManager;
	public enum ButtonType
	{
		MINIGAME,
		SETTINGS
	}
	public VD_HudMenuButtonOnlyTextWithNewContent.ButtonType Button;
	/// <summary>
	/// True when the button is greyed out and untouchable; it is set only when the button is added
	/// to the HUD.
	/// </summary>
	private bool mBlocked;
	/// <summary>
	/// Once-only guard for SetBlockedText. It is cleared when the button becomes blocked, so only
	/// the first touch or select call afterwards restyles the text.
	/// </summary>
	private bool mHasBlocked;
	/// <summary>
	/// The text mesh's starting local y, captured in Initialize.
	/// </summary>
	protected float initialTextDisplacement;


	public override void Initialize()
	{
		base.Initialize();
		this.mWorldManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager);
		// Requires a child named "NewContent"; if it is absent, FindChild yields null and this
		// line throws.
		this.mNewContent = base.transform.FindChild("NewContent").gameObject;
		this.initialTextDisplacement = this.textMesh.transform.localPosition.y;
	}

	/// <summary>
	/// While blocked, the base highlight never runs, so touching a blocked button changes nothing
	/// except the one-time blocked restyle.
	/// </summary>
	public override void SetTouched(bool touched)
	{
		if (this.mBlocked)
		{
			if (!this.mHasBlocked)
			{
				this.mHasBlocked = true;
				this.SetBlockedText();
			}
		}
		else
		{
			base.SetTouched(touched);
		}
	}

	public override void SetSelected(bool selected)
	{
		if (this.mBlocked)
		{
			if (!this.mHasBlocked)
			{
				this.mHasBlocked = true;
				this.SetBlockedText();
			}
		}
		else
		{
			base.SetSelected(selected);
		}
	}

	/// <summary>
	/// The blocked path repeats the base text loading, but tints with BlockedColor. Text comes from
	/// the loaded level's pack unless useCustomTextPack is set, and a missing entry shows "ERROR".
	/// The mesh size and HUD quad are then recomputed so that the hit area matches the new string.
	/// </summary>
	public override void UpdateText()
	{
		if (this.mBlocked)
		{
			if (!this.doNotLoadText)
			{
				if (!this.useCustomTextPack)
				{
					this.textToWrite = this.textManager.GetText(UnityEngine.Application.loadedLevelName, this.textID);
				}
				else
				{
					this.textToWrite = this.textManager.GetText(this.textPackID, this.textID);
				}
				if (this.changeFontForRussian)
				{
					this.textMesh.font = this.textManager.GetSelectedLanguageFont();
					this.textMesh.renderer.material = this.textMesh.font.material;
					this.textMesh.characterSize = this.textManager.GetSelectedLanguageSizeFactor();
				}
				else
				{
					this.textMesh.font = this.textManager.GetLanguageFont(Language.English);
					this.textMesh.renderer.material = this.textMesh.font.material;
					this.textMesh.characterSize = this.textManager.GetLanguageSizeFactor(Language.English);
				}

				this.textMesh.renderer.material.color = this.BlockedColor;
				// Sets the font and material again; because mBlocked is true, the override
				// re-applies BlockedColor to the new material.
				this.ChangeToCurrentLanguageFont();
				if (this.textToWrite != null)
				{
					this.SetText(this.textToWrite.GetText());
				}
				else
				{
					this.SetText("ERROR");
				}
				this.meshDimensions = this.CalculateMeshDimensions();
				this.RecalculateHudQuad();
			}
		}
		else
		{
			base.UpdateText();
		}
	}

	/// <summary>
	/// Picks the normal font, using the Russian variant only when Russian is selected and
	/// changeFontForRussian is set. ChangeToCurrentLanguageFont then replaces it with the language
	/// font and keeps the blocked tint.
	/// </summary>
	private void SetBlockedText()
	{
		if (this.textManager.GetSelectedLanguage() == Language.Russian && this.changeFontForRussian)
		{
			this.textMesh.font = this.textManager.NormalFontRussian;
			this.textMesh.renderer.material = this.textManager.NormalMaterialRussian;
		}
		else
		{
			this.textMesh.font = this.textManager.NormalFont;
			this.textMesh.renderer.material = this.textManager.NormalFontMaterial;
		}
		this.textMesh.renderer.material.color = this.BlockedColor;

		this.ChangeToCurrentLanguageFont();
	}

	/// <summary>
	/// The font comes from the selected language when changeFontForRussian is set, otherwise from
	/// English. The colour priority is blocked, then touched (colorWhenActive), then
	/// colorWhenNotActive.
	/// </summary>
	protected override void ChangeToCurrentLanguageFont()
	{
		if (this.changeFontForRussian)
		{
			this.textMesh.font = this.textManager.GetSelectedLanguageFont();
			this.textMesh.renderer.material = this.textMesh.font.material;
			this.textMesh.characterSize = this.textManager.GetSelectedLanguageSizeFactor();
		}
		else
		{
			this.textMesh.font = this.textManager.GetLanguageFont(Language.English);
			this.textMesh.renderer.material = this.textMesh.font.material;
			this.textMesh.characterSize = this.textManager.GetLanguageSizeFactor(Language.English);
		}

		if (this.mBlocked)
		{
			this.textMesh.renderer.material.color = this.BlockedColor;
		}
		else
		{
			if (this.isTouched)
			{
				this.textMesh.renderer.material.color = this.colorWhenActive;
			}
			else
			{
				this.textMesh.renderer.material.color = this.colorWhenNotActive;
			}
		}
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		switch (this.Button)
		{
		case VD_HudMenuButtonOnlyTextWithNewContent.ButtonType.MINIGAME:
			// A minigame button unblocks only if at least one minigame is unlocked and the game is
			// not a demo. The marker then shows if any unlocked minigame is unviewed.
			if (this.mWorldManager.GetUnlockedMinigameCount() > 0 && !this.mWorldManager.isDemo)
			{
				if (this.mWorldManager.GetUnviewedMinigameCount() > 0)
				{
					this.mNewContent.renderer.enabled = true;
				}
				else
				{
					this.mNewContent.renderer.enabled = false;
				}
				this.mBlocked = false;
				this.mHasBlocked = true;
				this.isTouchable = true;
			}
			else
			{
				// Clearing mHasBlocked lets the next touch or select call apply the blocked
				// styling.
				this.mHasBlocked = false;
				this.mBlocked = true;
				this.isTouchable = false;
				this.mNewContent.renderer.enabled = false;
			}
			break;
		case VD_HudMenuButtonOnlyTextWithNewContent.ButtonType.SETTINGS:
			// The settings marker shows when the internet language is unlocked but not yet tried,
			// or when old songs are unlocked and the HasViewedOldSongs settings check is true.
			// Settings are never blocked.
			if ((this.mWorldManager.EventHappened(GameEvent.UnlockedInternetLanguage) && !this.mWorldManager.EventHappened(GameEvent.TriedInternetLanguage)) || (this.mWorldManager.GetUnlockedOldSongs() && this.mWorldManager.UnviewedSettingsHappened(SettingsUnviewedElements.HasViewedOldSongs)))
			{
				this.mNewContent.renderer.enabled = true;
			}
			else
			{
				this.mNewContent.renderer.enabled = false;
			}
			this.mBlocked = false;
			this.mHasBlocked = true;
			this.isTouchable = true;
			break;
		}
	}

	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		// Hides the marker so that it cannot stay visible while the button is off the HUD.
		this.mNewContent.renderer.enabled = false;
	}
}
