/*
 * HUD text element that loads a string from the text manager and draws it with the TextMesh child
 * named "AssociatedText". It swaps font, material and color to show the normal, touched and
 * selected states. Initialize measures the rendered text to size the clickable quad, and
 * UpdateText measures again and rebuilds the quad after each text change. ApplyHudElementEffects
 * drives the touched state every frame, focus drives the selected state, and a touch overrides
 * selection in the styling. Russian gets its own fonts unless changeFontForRussian is off.
 */
using UnityEngine;

public class VD_HudText : VD_HudElement {
	
	protected VD_AudioManager 	audioManager = null;
	/// <summary>
	/// Clip name of the element's AudioSource, or the GameObject's name when it has none; this name
	/// is passed to the audio manager as the effect to play on press.
	/// </summary>
	protected string 			soundOnPressed;
	public    string			textID = "";
	
	public bool useCustomTextPack = false;
	public string textPackID = "";
	public bool doNotLoadText = false;
	
	protected VD_Text 			textToWrite;
	protected TextMesh 			textMesh 			= null;
	protected VD_TextManager 	textManager 		= null;
	
	protected bool 				isTouched 			= false;
	protected bool				isSelected 			= false;
	
	protected Vector2 			meshDimensions 		= Vector2.zero;

	/// <summary>
	/// Text color in the normal state; colorWhenActive is used while touched and colorWhenSelected
	/// while focused.
	/// </summary>
	public Color 				colorWhenNotActive 	= new Color(0.792f, 0.792f, 0.792f, 1);
	public Color 				colorWhenActive 	= new Color(0.486f, 0.309f, 0.627f, 1);
	public Color 				colorWhenSelected 	= Color.white;
	/// <summary>
	/// Multiplier on the measured text size when building the click quad: with the default 2, text
	/// measuring 3 by 1 gives a 6 by 2 quad before the side offsets are added.
	/// </summary>
	public float				boundsFactor = 2f;

    public bool changeFontForRussian = true;

	public override void Initialize() {
		//Sound playing when the text is pressed
		AudioSource audioSource = 	GetComponent<AudioSource>();
		
		if(audioSource != null)
			soundOnPressed = audioSource.clip.name;
		else {
			soundOnPressed = name;
		}
		
		audioManager = FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;
		textManager	 = FindObjectOfType(typeof(VD_TextManager))	 as VD_TextManager;
		
		textMesh 	 = transform.FindChild("AssociatedText").GetComponent(typeof(TextMesh)) as TextMesh;
		
		base.Initialize();
		
		//We need to calculate the dimensions of the text in the scene in order to assign it a quad
		meshDimensions = CalculateMeshDimensions();
		
		//Hide the text mesh
		textMesh.renderer.enabled = false;

        // Russian uses its own normal font and material only when changeFontForRussian is set.
        // SetTouched(false) changes nothing on a fresh element, so the following line is what sets
        // the starting color.
        if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
            textMesh.font				          = textManager.NormalFontRussian;
            textMesh.renderer.material            = textManager.NormalMaterialRussian;
        }
        else {
            textMesh.font						  = textManager.NormalFont;
            textMesh.renderer.material            = textManager.NormalFontMaterial;
        }
		
		SetTouched(false);
		
		textMesh.renderer.material.color			= colorWhenNotActive;
	}

	/// <summary>
	/// Width and height come from the renderer's world bounds: text spanning x from -1.5 to 1.5
	/// gives a width of 3.
	/// </summary>
	protected Vector2 CalculateMeshDimensions() {
		Vector2 dimensions = Vector2.zero;

        dimensions.x = Mathf.Abs(textMesh.renderer.bounds.min.x - textMesh.renderer.bounds.max.x);
        dimensions.y = Mathf.Abs(textMesh.renderer.bounds.min.y - textMesh.renderer.bounds.max.y);
		
		return dimensions;
	}

	/// <summary>
	/// Uses the text manager's per-language font and size factor, or the English ones when
	/// changeFontForRussian is off. It then sets colorWhenActive or colorWhenNotActive on the new
	/// material, depending on isTouched.
	/// </summary>
	protected virtual void ChangeToCurrentLanguageFont() {
        if(changeFontForRussian) {
            textMesh.font							= textManager.GetSelectedLanguageFont();
		    textMesh.renderer.material			    = textMesh.font.material;
            textMesh.characterSize					= textManager.GetSelectedLanguageSizeFactor();
        }
        else {
            textMesh.font							= textManager.GetLanguageFont(Language.English);
		    textMesh.renderer.material			    = textMesh.font.material;
            textMesh.characterSize					= textManager.GetLanguageSizeFactor(Language.English);
        }

        if(isTouched)
            textMesh.renderer.material.color		= colorWhenActive;
        else
            textMesh.renderer.material.color		= colorWhenNotActive;
	}

    /// <summary>
    /// Shifts the quad center by half the text size according to the anchor. For an UpperLeft
    /// anchor and text 4 by 2, the center moves +2 in x and +1 in y; MiddleCenter leaves it
    /// unchanged.
    /// </summary>
    private Vector3 ApplyAnchorDisplacement(Vector3 quadCenter) {
        float xTextOffset = meshDimensions.x / 2;
        float yTextOffset = meshDimensions.y / 2;


        switch(textMesh.anchor) {
            case TextAnchor.UpperCenter:
                quadCenter.y += yTextOffset;
                break;
            case TextAnchor.UpperLeft:
                quadCenter.x += xTextOffset;
                quadCenter.y += yTextOffset;
                break;
            case TextAnchor.UpperRight:
                quadCenter.x += -xTextOffset;
                quadCenter.y += yTextOffset;
                break;
            case TextAnchor.MiddleCenter:
                break;
            case TextAnchor.MiddleLeft:
                quadCenter.x += xTextOffset;
                break;
            case TextAnchor.MiddleRight:
                quadCenter.x += -xTextOffset;
                break;
            case TextAnchor.LowerCenter:
                quadCenter.y += -yTextOffset;
                break;
            case TextAnchor.LowerLeft:
                quadCenter.x += xTextOffset;
                quadCenter.y += -yTextOffset;
                break;
            case TextAnchor.LowerRight:
                quadCenter.x += -xTextOffset;
                quadCenter.y += -yTextOffset;
                break;
        }

        return quadCenter;
    }
	
	/// <summary>
	/// Only the HUD half-size and the z from hudZposition plus zOrder are set here;
	/// CalculateHudQuad adds the element's position relative to the HUD camera.
	/// </summary>
	protected override void SetClickQuad() {
		Vector3 quadCenter 			= Vector3.zero;
		
		//Place the text quad in the correct position in the viewport
		quadCenter.z 				= hudManager.hudZposition + zOrder;
		
		quadCenter.x				+= hudManager.halfHudSize.x;
		quadCenter.y 				+= hudManager.halfHudSize.y;
		
		quad 						= CalculateHudQuad(meshDimensions, quadCenter);
	}

	/// <summary>
	/// Position is taken relative to the HUD camera and shifted for the text anchor. Size is the
	/// measured text times boundsFactor plus the side offsets.
	/// </summary>
	private VD_Quad CalculateHudQuad(Vector2 dimensions, Vector3 quadCenterOffset) {
        // Each side offset enlarges the quad on its own side, so the center moves by half of it: a
        // left offset of 2 moves the center 1 to the left and adds 2 to the width.
        Vector3 quadCenter = ApplyAnchorDisplacement(transform.position - hudManager.GetHudCamera().transform.position + quadCenterOffset);

        quadCenter.x -= clickQuadOffsetLeft / 2;
        quadCenter.y += clickQuadOffsetTop / 2;

        quadCenter.x += clickQuadOffsetRight / 2;
        quadCenter.y -= clickQuadOffsetBottom / 2;

		// Example: text 3 by 1, boundsFactor 2, left offset 1 and right offset 0 give a width of 7
		// and move the center 0.5 to the left.
		return new VD_Quad
			(
				quadCenter, 
				dimensions.x * boundsFactor + clickQuadOffsetLeft + clickQuadOffsetRight, 
				dimensions.y * boundsFactor + clickQuadOffsetBottom + clickQuadOffsetTop
			);
	}
	
	/// <summary>
	/// Text comes from the pack named after the loaded level, or from textPackID when
	/// useCustomTextPack is set; doNotLoadText skips the whole update. A missing entry is shown as
	/// "ERROR". The font is changed before the text is set, so the new measurement uses the new
	/// font.
	/// </summary>
	public virtual void UpdateText() {
		if(!doNotLoadText) {
			//Get the content of the text
			if(!useCustomTextPack)
				textToWrite 						= textManager.GetText(Application.loadedLevelName, textID);
			else
				textToWrite							= textManager.GetText(textPackID, textID);
			
			//Change the font of the text
			ChangeToCurrentLanguageFont();
			
			//Write the text
			if(textToWrite != null)
				SetText(textToWrite.GetText());
			else
				SetText("ERROR");
			
			//After the text has been set we have to reestablish the dimensions 
			//of the mesh and the size of the clickable quad
			meshDimensions = CalculateMeshDimensions();
			
			RecalculateHudQuad();
		}
	}
	
	public override void OnAddedToHudManager() {
        textMesh.renderer.enabled = true;
		base.OnAddedToHudManager ();
	}
	
	public override void OnRemovedFromHudManager() {
        textMesh.renderer.enabled = false;
		base.OnRemovedFromHudManager ();
	}
	
	public override void Reset ()
	{
		base.Reset ();
		
		// Text is reloaded only for elements currently added to the HUD manager.
		if(isAddedToHudManager)
			UpdateText();
		
		//Remove the touch if any
		SetTouched(false);
		
		//Remove the selected state
		isSelected = false;
	}
	
	/// <summary>
	/// Focus and unfocus only change the selected styling, which SetSelected does not apply while
	/// the text is touched.
	/// </summary>
	public override void OnFocus ()
	{
		base.OnFocus ();
		
		SetSelected(true);
	}
	
	public override void OnUnfocus ()
	{
		base.OnUnfocus ();
		
		SetSelected(false);
	}
	
	public override void Show ()
	{
		//Show the text quad
		textMesh.renderer.enabled = true;
	}
	
	public override void Hide ()
	{
		//Use this instead of base.Hide(), or the text will still
		//be visible sometimes...
		
		//Hide the text quad
		textMesh.renderer.enabled = false;
	}

	public override void ForceHide ()
	{
		//Hide the text quad
		textMesh.renderer.enabled = false;
	}
	
	/// <summary>
	/// Overridden with empty bodies, so the base scaling and rotation steps are not applied to text
	/// elements.
	/// </summary>
	protected override void SetScale()
	{		
		// do nothing
	}
	
	protected override void SetRotation()
	{		
		// do nothing
	}

	public void SetText(string text) {
		textMesh.text = "HACK!" + text;
		textMesh.text = text;
	}
	
	/// <summary>
	/// Touch follows the activated state every frame, while the press sound plays only on the
	/// press-down frame.
	/// </summary>
	public override void ApplyHudElementEffects() {
		//Touch the text if one of the mouse buttons is pressed
		SetTouched(isElementActivated());
		
		//Play a sound if the mouse button has been pressed
		if(isElementPressDown()) {
			PlaySound();
		}	
	}
	
	public virtual void PlaySound() {
		audioManager.PlayFx(soundOnPressed, gameObject, true);
	}
	
	/// <summary>
	/// Touching applies the selected font with colorWhenActive, but only on the change from
	/// untouched to touched. Releasing falls back to the selected style if the element is focused,
	/// or to the normal style if it had been touched.
	/// </summary>
	public virtual void SetTouched(bool touched) {
		if(touched) {
			if(!isTouched) {
				// When the text manager has no SelectedFont, only the color changes.
				if(textManager.SelectedFont != null) {
			        if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
        			    textMesh.font						    = textManager.SelectedFontRussian;
			            textMesh.renderer.material              = textManager.SelectedFontMaterialRussian;
                    }
			        else {
        			    textMesh.font						    = textManager.SelectedFont;
			            textMesh.renderer.material              = textManager.SelectedFontMaterial;                        
                    }
                }
					
				textMesh.renderer.material.color		= colorWhenActive;
			}
		}
		else if(isSelected) {
			if(textManager.SelectedFont != null) {
			    if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
    			    textMesh.font						    = textManager.SelectedFontRussian;
    			    textMesh.renderer.material              = textManager.SelectedFontMaterialRussian;
                }
			    else {
    			    textMesh.font						    = textManager.SelectedFont;
    			    textMesh.renderer.material              = textManager.SelectedFontMaterial;                
                }
            }
				
			textMesh.renderer.material.color 				= colorWhenSelected;
		}
		else if(isTouched) {
			if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
                textMesh.font						    = textManager.NormalFontRussian;
                textMesh.renderer.material              = textManager.NormalMaterialRussian;
            }
			else {
    			textMesh.font						    = textManager.NormalFont;
                textMesh.renderer.material              = textManager.NormalFontMaterial;
            }
			textMesh.renderer.material.color			= colorWhenNotActive;
		}
			
		isTouched = touched;
	}
	
	/// <summary>
	/// While touched, the selection styling is skipped so the touched look stays. isSelected is
	/// still recorded, and SetTouched(false) applies the selected style when the touch ends.
	/// </summary>
	public virtual void SetSelected(bool selected) {
		if(!isTouched) {
			if(selected) {
				if(!isSelected) {
					if(textManager.SelectedFont != null) {
			            if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
    			            textMesh.font						    = textManager.SelectedFontRussian;
			                textMesh.renderer.material              = textManager.SelectedFontMaterialRussian;
                        }
			            else {
    			            textMesh.font						    = textManager.SelectedFont;
			                textMesh.renderer.material              = textManager.SelectedFontMaterial;
                            
                        }
                    }
						
					textMesh.renderer.material.color			= colorWhenSelected;
				}
			}
			else if(isSelected) {
				if(textManager.GetSelectedLanguage() == Language.Russian && changeFontForRussian) {
    				textMesh.font						    = textManager.NormalFontRussian;
    				textMesh.renderer.material              = textManager.NormalMaterialRussian;
                }
				else {
    				textMesh.font						    = textManager.NormalFont;
    				textMesh.renderer.material              = textManager.NormalFontMaterial;
                }
				textMesh.renderer.material.color			= colorWhenNotActive;
			}
		}
		
		isSelected = selected;
	}
}
