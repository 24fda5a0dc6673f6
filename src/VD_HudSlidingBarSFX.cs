/*
 * An effects volume slider that mirrors the music slider. While held, it plays the "Born_Paint"
 * effect, resumes a paused song and plays the menu "voice" line. When it is released, it stops
 * them only if the music and voice bars are idle too. It reads from and writes to the FX volume.
 * Disabled sound forces the bar to zero until sound returns, and the stored FX volume is then
 * restored once. Reset and removal stop any preview.
 */
using System;
using UnityEngine;

public class VD_HudSlidingBarSFX : VD_HudSlidingBar
{
	private VD_HudSlidingBarMusic musicBar;
	private VD_HudSlidingBarVoice voiceBar;
	private VD_Text voiceTest;
	public UnityEngine.Mesh NotSelectedBall;
	public UnityEngine.Mesh SelectedBall;
	private bool wasDisabled;

	public override void Initialize()
	{
		base.Initialize();
		// Takes the first music and voice bars that FindObjectOfType finds; the release check
		// below reads both every frame.
		this.musicBar = (UnityEngine.Object.FindObjectOfType(typeof(VD_HudSlidingBarMusic)) as VD_HudSlidingBarMusic);
		this.voiceBar = (UnityEngine.Object.FindObjectOfType(typeof(VD_HudSlidingBarVoice)) as VD_HudSlidingBarVoice);
		VD_TextManager menuTextManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager);
		// The test line comes from the "Menu" pack under "voice"; the clip may be missing, so each
		// use checks GetVoice against null.
		this.voiceTest = menuTextManager.GetText("Menu", "voice");
	}

	public override void OnAddedToHudManager()
	{
		// The stored FX volume is loaded before the base call, so the bar appears at the current
		// level.
		this.SetSlidingBarValue(this.audioManager.GetFXVolume());
		base.OnAddedToHudManager();
	}

	public override void OnRemovedFromHudManager()
	{
		this.audioManager.StopFx("Born_Paint", base.gameObject);
		// When IsSongPaused is true, PauseSong is called again, so the song resumed by the preview
		// stops with the menu.
		if (this.audioManager.IsSongPaused())
		{
			this.audioManager.PauseSong();
		}
		if (this.voiceTest.GetVoice() != null)
		{
			this.audioManager.StopVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject);
		}
		base.OnRemovedFromHudManager();
	}

	protected override void OnUpdateSlidingBarValue(float slidingValue)
	{
		// Each move of the slider sets the FX volume directly.
		this.audioManager.SetFXVolume(slidingValue);
	}

	/// <summary>
	/// Stops the effect and the voice preview on Reset, but unlike removal it does not touch the
	/// song.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		this.audioManager.StopFx("Born_Paint", base.gameObject);
		if (this.voiceTest.GetVoice() != null)
		{
			this.audioManager.StopVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject);
		}
	}

	public override void ApplyHudElementEffects()
	{
		if (this.mForceSelectedMesh)
		{
			base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.SelectedBall;
		}
		else
		{
			if (this.isTouched)
			{
				base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.SelectedBall;
			}
			else
			{
				base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.NotSelectedBall;
			}
		}
		// The preview is triggered every frame while the bar is held.
		if (this.isElementActivated())
		{
			this.audioManager.PlayFx("Born_Paint", base.gameObject);
			if (this.audioManager.IsSongPaused())
			{
				this.audioManager.PlayCurrentSong();
			}
			if (this.voiceTest.GetVoice() != null)
			{
				this.audioManager.PlayVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject, true);
			}
		}
		else
		{
			// The preview stops only when no sibling bar is held, so a drag that moves to the
			// music or voice bar keeps it playing.
			if (!this.musicBar.isElementActivated() && !this.voiceBar.isElementActivated())
			{
				if (this.voiceTest.GetVoice() != null)
				{
					this.audioManager.StopVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject);
				}
				this.audioManager.StopFx("Born_Paint", base.gameObject);
				if (this.audioManager.IsSongPaused())
				{
					this.audioManager.PauseSong();
				}
			}
		}
		// The bar stays at zero while sound is disabled. wasDisabled restores the FX volume once
		// on the first frame with sound enabled again, rather than every frame.
		if (this.audioManager.IsSoundDisabled())
		{
			this.ForceToZero();
			this.wasDisabled = true;
		}
		else if (this.wasDisabled)
		{
			this.wasDisabled = false;
			this.SetSlidingBarValue(this.audioManager.GetFXVolume());
		}
		// The base update runs after the mesh and preview handling.
		base.ApplyHudElementEffects();
	}
}
