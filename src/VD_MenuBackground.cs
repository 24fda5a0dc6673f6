/*
 * Menu background layer arranged as a tree: Initialize collects the direct children that carry the
 * same component, and most public calls act on this node and then recurse into those children.
 * Nodes flagged isLastBackground can be targeted separately for z position, alpha and visibility.
 * Each LateUpdate rewrites the material alpha from currentAlphaPerc and maxAlpha, blended by the
 * challenge mode button's alpha when that button exists. It can also rescale the background to the
 * current game size.
 */
using UnityEngine;

public class VD_MenuBackground : VD_Logic {
	/// <summary>
	/// Direct children only; deeper descendants are reached through each child's own array.
	/// </summary>
	private VD_MenuBackground[] menuBackgrounds;

    public bool isLastBackground                    = false;
    /// <summary>
    /// Offset added to the z passed to SetLastBackgroundsZ, applied only to last backgrounds.
    /// </summary>
    public float relativePosWhenSetZ                = 0.0f;

	/// <summary>
	/// Alpha fraction in 0..1 stored by the alpha setters; LateUpdate multiplies it by maxAlpha and
	/// writes the result to the material.
	/// </summary>
	private float currentAlphaPerc					= 0.0f;

	private VD_HudButtonChallengeMode challengeModeButton;
	
	public bool showInChallenge                     = true;
	public bool showInNormal						= true;

	/// <summary>
	/// Shader color property whose alpha channel is changed.
	/// </summary>
	public string colorToSet						= "_Color";
	/// <summary>
	/// When set, the shared material is changed, which affects every renderer using it; otherwise
	/// renderer.material gives this renderer its own material instance.
	/// </summary>
	public bool   useSharedMaterial					= true;

	public float maxAlpha							= 0.5f;

	public bool syncScaleWithScreenSize				= false;

    private Vector3 initialLocalScaleUnit           = Vector3.zero;

	public override void Initialize() {
		base.Initialize();
		
        // Two passes: the first counts children with the component to size the array, and the
        // second fills it; children without the component are skipped.
        int numChildren = 0;
        for(int i = 0; i < transform.childCount; ++i) {
            if(transform.GetChild(i).GetComponent<VD_MenuBackground>() != null) {
                ++numChildren;
            }
        }

		menuBackgrounds				= new VD_MenuBackground[numChildren];

        int j = 0;
		for(int i = 0; i < transform.childCount; ++i) {
            Transform child                             = transform.GetChild(i);
			VD_MenuBackground childBackground			= child.GetComponent<VD_MenuBackground>();

            if(childBackground != null) {
                menuBackgrounds[j]						= childBackground;

                ++j;
            }
		}
		
		challengeModeButton 						    = FindObjectOfType(typeof(VD_HudButtonChallengeMode)) as VD_HudButtonChallengeMode;

		/*
		 * Calculate initial values
		 */
		if(renderer != null)
			currentAlphaPerc 							= GetUsedMaterial().GetColor(colorToSet).a;

		// Scale per unit of the basic game size: an x scale of 10 with a basic width of 5 stores
		// 2, which LateUpdate multiplies by the current game width. z is kept as it is.
		initialLocalScaleUnit                           = new Vector3 (transform.localScale.x / VD_ConfigurationManager.GetInstance().GetBasicGameSize().x, transform.localScale.y / VD_ConfigurationManager.GetInstance().GetBasicGameSize().y, transform.localScale.z);
	}

	private Material GetUsedMaterial() {
		if(useSharedMaterial)
			return renderer.sharedMaterial;
		else
			return renderer.material;
	}
	
	public void PreReset() {
		SetInvisible();
	}

	public virtual void FadeIn () {
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].FadeIn();
		}
    }

    public virtual void FadeOut() {
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].FadeOut();
		}
	}
	
	public void SetLastBackgroundsZ(float z) {
        if(isLastBackground) {
            transform.position                                      = new Vector3(transform.position.x, transform.position.y, z + relativePosWhenSetZ);
        }

		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetLastBackgroundsZ(z);
		}
	}

	private void SetAlphaToThisBackground(float perc) {
		perc							        = Mathf.Clamp01(perc);
		
		currentAlphaPerc                        = perc;
		Color colorToChange				        = GetUsedMaterial().GetColor(colorToSet);

		GetUsedMaterial().SetColor(colorToSet, new Color(colorToChange.r, colorToChange.g, colorToChange.b, perc));
	}
	
	/// <summary>
	/// Applies to every node that has a renderer; the last and non-last variants filter on
	/// isLastBackground but still recurse into all children.
	/// </summary>
	public void SetAllAlphaPerc(float perc) {
		if(renderer != null) {
            SetAlphaToThisBackground(perc);
		}

		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetAllAlphaPerc(perc);
		}
	}
	
	public void SetLastBackgroundsAlphaPerc(float perc) {
		perc							        = Mathf.Clamp01(perc);
		
		if(renderer != null && isLastBackground) {
			SetAlphaToThisBackground(perc);
		}
		
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetLastBackgroundsAlphaPerc(perc);
		}
	}
	
	public void SetNonLastBackgroundsAlphaPerc(float perc) {
		perc							= Mathf.Clamp01(perc);
		
		if(renderer != null && !isLastBackground) {
			SetAlphaToThisBackground(perc);
		}
		
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetNonLastBackgroundsAlphaPerc(perc);
		}
	}
	
	/// <summary>
	/// Only last backgrounds are enabled here; other nodes keep their current renderer state.
	/// </summary>
	public void MakeLastBackgroundsVisible() {
		if(renderer != null && isLastBackground)
			renderer.enabled 						= CheckIfHasToShowInCurrentMode();
		
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].MakeLastBackgroundsVisible();
		}
	}

    public virtual void SetVisible() {
		
		if(renderer != null)
			renderer.enabled = CheckIfHasToShowInCurrentMode();
		
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetVisible();
		}
    }

    public virtual void SetInvisible() {
		
		if(renderer != null)
			renderer.enabled = false;
		
		for(int i = 0; i < menuBackgrounds.Length; ++i) {
			menuBackgrounds[i].SetInvisible();
		}
    }

    public bool IsVisible() {
        return (renderer != null && renderer.enabled);
    }
	
	public bool IsFading() {
		return false;
	}
	
	public override void LateUpdate() {
		base.LateUpdate();
		
		// Skipped until initialization, because the children array and initial scale unit are set
		// in Initialize.
		if(!isInitialized)
			return;
		
		/*
		 * Place this into the LateUpdate() method in order to be sure that this object
		 * will be synchronized correctly with the challengeModeButton object.
		 */
		/*
		 * For little fade menus
		 */
		if(challengeModeButton != null) {
			// With the button present, a challenge-only background uses the button's challenge
			// alpha and a normal-only one uses its complement. For example, currentAlphaPerc 1,
			// maxAlpha 0.5 and challenge alpha 0.4 give 0.2 and 0.3. Backgrounds shown in both
			// modes, or in neither, are not touched.
			if(showInChallenge && !showInNormal && renderer != null && GetUsedMaterial() != null) {
				Color colorToChange				= GetUsedMaterial().GetColor(colorToSet);
					
				GetUsedMaterial().SetColor(colorToSet, new Color(colorToChange.r, colorToChange.g, colorToChange.b, currentAlphaPerc * (challengeModeButton.GetCurrentChallengeModeAlpha()) * maxAlpha));
			}
				
			if(!showInChallenge && showInNormal && renderer != null && GetUsedMaterial() != null) {
				Color colorToChange				= GetUsedMaterial().GetColor(colorToSet);
				
				GetUsedMaterial().SetColor(colorToSet, new Color(colorToChange.r, colorToChange.g, colorToChange.b, currentAlphaPerc * (1 - challengeModeButton.GetCurrentChallengeModeAlpha()) * maxAlpha));
			}
		}
		else {
			// Without the button, mode-specific backgrounds get currentAlphaPerc times maxAlpha.
			if(showInChallenge && !showInNormal && renderer != null && GetUsedMaterial() != null) {
				Color colorToChange				= GetUsedMaterial().GetColor(colorToSet);
					
				// Only the alpha is capped by maxAlpha, so the tint is kept.
				GetUsedMaterial().SetColor(colorToSet, new Color(colorToChange.r, colorToChange.g, colorToChange.b, currentAlphaPerc * maxAlpha));
			}
				
			if(!showInChallenge && showInNormal && renderer != null && GetUsedMaterial() != null) {
				Color colorToChange				= GetUsedMaterial().GetColor(colorToSet);
				
				GetUsedMaterial().SetColor(colorToSet, new Color(colorToChange.r, colorToChange.g, colorToChange.b, currentAlphaPerc * maxAlpha));
			}
		}

		// Recomputed every frame, so the background follows changes in game size.
		if(syncScaleWithScreenSize) {
            transform.localScale = new Vector3(initialLocalScaleUnit.x * VD_ConfigurationManager.GetInstance().GetGameSize().x, initialLocalScaleUnit.y * VD_ConfigurationManager.GetInstance().GetGameSize().y, transform.localScale.z);
		}
	}
	
	private bool CheckIfHasToShowInCurrentMode() {
		return true;
	}
}
