/*
 * Sliding bar that sets the voice volume through the audio manager and, while it is being dragged
 * or pressed, plays a preview made of the "Born_Paint" effect and the voice clip of the "voice"
 * text from the "Menu" pack. Initialize looks up the music and SFX bars, so the preview is stopped
 * only when none of the three bars is active. ApplyHudElementEffects swaps the knob mesh, starts
 * or stops the preview, and handles the sound-disabled state before handing over to the base
 * class.
 */
using UnityEngine;

public class VD_HudSlidingBarVoice : VD_HudSlidingBar {

    private VD_HudSlidingBarMusic musicBar = null;
    private VD_HudSlidingBarSFX fxBar = null;
    private VD_Text voiceTest;

	public Mesh NotSelectedBall;
	public Mesh SelectedBall;
    private bool wasDisabled = false;

    public override void Initialize() {
        base.Initialize();
        // Both sibling bars are read in ApplyHudElementEffects; each lookup returns the first
        // instance of that type in the scene.
        musicBar = FindObjectOfType(typeof(VD_HudSlidingBarMusic)) as VD_HudSlidingBarMusic;
        fxBar    = FindObjectOfType(typeof(VD_HudSlidingBarSFX))   as VD_HudSlidingBarSFX;

        VD_TextManager textManager = FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager;
        voiceTest = textManager.GetText("Menu", "voice");
    }

    public override void OnAddedToHudManager() {
        // Each time the bar is shown, it is synced with the stored voice volume.
        SetSlidingBarValue(audioManager.GetVoiceVolume());
        base.OnAddedToHudManager();
    }

    public override void OnRemovedFromHudManager() {
        audioManager.StopFx("Born_Paint", gameObject);

        if(audioManager.IsSongPaused())
            audioManager.PauseSong();

        if(voiceTest.GetVoice() != null)
            audioManager.StopVoice(voiceTest.GetVoice().clip.name, voiceTest.GetVoice().gameObject);

        base.OnRemovedFromHudManager();
    }
    
    protected override void OnUpdateSlidingBarValue(float slidingValue) {
        audioManager.SetVoiceVolume(slidingValue);
    }

	public override void Reset ()
	{
		base.Reset ();
		
		audioManager.StopFx("Born_Paint", gameObject);
		
		if(voiceTest.GetVoice() != null)
			audioManager.StopVoice(voiceTest.GetVoice().clip.name, voiceTest.GetVoice().gameObject);
	}

	public override void ApplyHudElementEffects ()
	{
		// A forced selection or a touch gives the "HudSlidingBarValue" child the selected mesh;
		// otherwise it gets the unselected one.
		if(mForceSelectedMesh)
		{
			transform.FindChild("HudSlidingBarValue").
				gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;	
		}
		else if(isTouched)
		{
			transform.FindChild("HudSlidingBarValue").
				gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;	
		}
		else
		{
			transform.FindChild("HudSlidingBarValue").
				gameObject.GetComponent<MeshFilter>().sharedMesh = NotSelectedBall;	
		}
		
        if(this.isElementActivated()) {
            audioManager.PlayFx("Born_Paint", gameObject);        

            if(audioManager.IsSongPaused())
                audioManager.PlayCurrentSong();

            if(voiceTest.GetVoice() != null)
                audioManager.PlayVoice(voiceTest.GetVoice().clip.name, voiceTest.GetVoice().gameObject, true);
        }
        else if(!musicBar.isElementActivated() && !fxBar.isElementActivated()) {
                if(voiceTest.GetVoice() != null)
                    audioManager.StopVoice(voiceTest.GetVoice().clip.name, voiceTest.GetVoice().gameObject);

            audioManager.StopFx("Born_Paint", gameObject);        

            if(audioManager.IsSongPaused())
                audioManager.PauseSong();
        }

        // While sound is disabled, the bar is held at zero every frame. On the first frame after
        // sound comes back, wasDisabled makes it restore the stored voice volume once.
        if(audioManager.IsSoundDisabled()) {
            ForceToZero();
            wasDisabled = true;
        }
        else if(wasDisabled) {
            wasDisabled = false;
            SetSlidingBarValue(audioManager.GetVoiceVolume());
        }

		base.ApplyHudElementEffects ();
	}
}
