/*
 * A music volume slider that previews sound while it is held. The slider plays the "Born_Paint"
 * effect, resumes a paused song and plays the menu "voice" line. When it is released, it stops
 * these only if the SFX and voice bars are also idle, so moving from one bar to another keeps the
 * preview going. Disabled sound pins the bar at zero, and the saved song volume comes back once
 * sound is enabled again. Reset and removal also stop the preview.
 */
using System;
using UnityEngine;

public class VD_HudSlidingBarMusic : VD_HudSlidingBar
{
	private VD_HudSlidingBarSFX fxBar;
	private VD_HudSlidingBarVoice voiceBar;
	public UnityEngine.Mesh NotSelectedBall;
	public UnityEngine.Mesh SelectedBall;
	private VD_Text voiceTest;
	private bool wasDisabled;

	public override void Initialize()
	{
		base.Initialize();
		// Assumes one SFX bar and one voice bar in the scene; ApplyHudElementEffects reads their
		// activation every frame.
		this.fxBar = (UnityEngine.Object.FindObjectOfType(typeof(VD_HudSlidingBarSFX)) as VD_HudSlidingBarSFX);
		this.voiceBar = (UnityEngine.Object.FindObjectOfType(typeof(VD_HudSlidingBarVoice)) as VD_HudSlidingBarVoice);
		VD_TextManager menuTextManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager);
		// Text "voice" from the "Menu" pack. Its voice clip can be null, so every use checks
		// GetVoice first.
		this.voiceTest = menuTextManager.GetText("Menu", "voice");
	}

	public override void Reset()
	{
		base.Reset();
		this.audioManager.StopFx("Born_Paint", base.gameObject);
		if (this.voiceTest.GetVoice() != null)
		{
			this.audioManager.StopVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject);
		}
	}

	public override void OnAddedToHudManager()
	{
		// Fills the bar from the stored song volume before the base registers it.
		this.SetSlidingBarValue(this.audioManager.GetSongVolume());
		base.OnAddedToHudManager();
	}

	public override void OnRemovedFromHudManager()
	{
		this.audioManager.StopFx("Born_Paint", base.gameObject);
		// Uses the same IsSongPaused check as the preview resume; when it is true, PauseSong is
		// called again so the song does not keep playing after the menu closes.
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
		// Every slider change writes straight through to the song volume.
		this.audioManager.SetSongVolume(slidingValue);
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
		// While held, the preview is started or kept running every frame.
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
			// Checking the sibling bars stops one idle bar from cutting off a preview started by
			// another.
			if (!this.fxBar.isElementActivated() && !this.voiceBar.isElementActivated())
			{
				this.audioManager.StopFx("Born_Paint", base.gameObject);
				if (this.audioManager.IsSongPaused())
				{
					this.audioManager.PauseSong();
				}
				if (this.voiceTest.GetVoice() != null)
				{
					this.audioManager.StopVoice(this.voiceTest.GetVoice().clip.name, this.voiceTest.GetVoice().gameObject);
				}
			}
		}
		// wasDisabled makes the saved volume come back only once, on the first frame after sound
		// is enabled again, instead of overwriting the bar every frame.
		if (this.audioManager.IsSoundDisabled())
		{
			this.ForceToZero();
			this.wasDisabled = true;
		}
		else if (this.wasDisabled)
		{
			this.wasDisabled = false;
			this.SetSlidingBarValue(this.audioManager.GetSongVolume());
		}
		// The base effects run last, after the ball mesh and the audio preview are updated.
		base.ApplyHudElementEffects();
	}
}
