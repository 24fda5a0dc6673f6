/*
 * A language choice button that swaps among four meshes (normal or touched, selected or not) and a
 * "Selected" child overlay that shows while the button is touched. Initialize collects every
 * language button in the scene, subclasses included. When one button is activated with a new
 * language, it sets the language in the text manager, re-marks each toggle that is currently in
 * the HUD, and reloads the menu state. During the first-time language selection, touched instead
 * mirrors activation, and a release sets the language and moves to the main menu. The Internet
 * button is removed from the HUD unless that language is unlocked, and the left/right navigation
 * between Russian and Internet is rewired to match.
 */
using UnityEngine;
using System;

/***************************************************************************/
public class VD_HudButtonSelectLanguage : VD_HudButton
{
	/***************************************************************************/
	public Language language;
	private VD_MenuManager menuManager;
	protected VD_TextManager textManager;
	protected VD_GameWorldManager gameWorldManager;
	private VD_HudButtonSelectLanguage[] languageToggles;
	/// <summary>
	/// Child object named "Selected"; its renderer is enabled exactly while the button is touched.
	/// </summary>
	private GameObject selected;
	
	public Mesh touchedNotSelected;
	public Mesh touchedSelected;
	public Mesh normalNotSelected;
	public Mesh normalSelected;
	
	private bool mInit;
	
	/***************************************************************************/
	public VD_HudButtonSelectLanguage()
	{
		
	}

	/***************************************************************************/
	
	protected override void SetInitialMeshAndDimensions()
	{
		// With no normal mesh assigned, the button is hidden instead of keeping an empty mesh.
		if (normalNotSelected != null)
			meshFilter.sharedMesh = normalNotSelected;
		else
			renderer.enabled = false;
	}
	
		
	/***************************************************************************/
	public override void Initialize()
	{		
		menuManager = GameObject.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		textManager = GameObject.FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager;
		gameWorldManager = GameObject.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		
		// FindObjectsOfType returns active objects of this type and its subclasses, so this button
		// is in the list too. The loop copies them into a typed array of the same length.
		UnityEngine.Object[] listOfLanguageToggles = GameObject.FindObjectsOfType(typeof(VD_HudButtonSelectLanguage));
		
		languageToggles = new VD_HudButtonSelectLanguage[listOfLanguageToggles.Length];
		
		int count = 0;
		foreach (VD_HudButtonSelectLanguage touchToggle in listOfLanguageToggles)
		{
			languageToggles[count] = touchToggle;
			
			count++;
		}
		
		selected = transform.FindChild("Selected").gameObject;
		
		base.Initialize();
	}

	/***************************************************************************/
	public override void Reset()
	{
		base.Reset();

		// Checked on every reset, so a locked Internet button is taken out of the HUD each time.
		if (language == Language.Internet && !textManager.HasUnlockedInternetLanguage())
			hudManager.RemoveHudElement(name);

		mInit = false;
		// Starting from the normal mesh, only the current language becomes touched, and not while
		// in LoadingMenuMode. SetTouched changes the mesh only when the touched state actually
		// changes.
		meshFilter.sharedMesh = normalNotSelected;
		SetTouched(textManager.GetSelectedLanguage() == language && menuManager.GetGameState() != GameState.LoadingMenuMode);
	}
	
	/***************************************************************************/
	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();

		selected.renderer.enabled = false;

		// Navigation wiring: Internet's left neighbour is the Russian button. Russian's right
		// neighbour is Internet when that language is unlocked and none otherwise.
		if (language == Language.Internet)
		{
			if (textManager.HasUnlockedInternetLanguage())
			{
				mLeftHudElement = GameObject.Find("LanguageButtonRussian").GetComponent<VD_HudElement>();
			}
		}
		else if (language == Language.Russian)
		{
			if (!textManager.HasUnlockedInternetLanguage())
			{
				mRightHudElement = null;
			}
			else
			{
				mRightHudElement = GameObject.Find("LanguageButtonInternet").GetComponent<VD_HudElement>();
			}
		}
	}
	
	/***************************************************************************/
	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();

		selected.renderer.enabled = false;
	}

	/***************************************************************************/
	public override void SetTouched(bool touched)
	{
		// On becoming touched, the mesh depends on the selected state. For example, with
		// isSelected true it becomes touchedSelected.
		if (touched)
		{
			if (!isTouched)
			{
				if (isSelected)
				{
					meshFilter.sharedMesh = touchedSelected;
				}
				else
				{
					meshFilter.sharedMesh = touchedNotSelected;
				}

				// Mesh dimensions and the HUD quad are recalculated only when a mesh is assigned,
				// so a missing mesh keeps the old size.
				if(meshFilter.sharedMesh != null)
				{
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
		}
		else
		{
			if (isTouched)
			{
				// On losing touch, the current language keeps the touched-not-selected mesh, so it
				// still stands out from the others, which return to normal-not-selected.
				if (textManager.GetSelectedLanguage() == language)
				{
					meshFilter.sharedMesh = touchedNotSelected;
				}
				else
				{
					meshFilter.sharedMesh = normalNotSelected;
				}
				
				if(meshFilter.sharedMesh != null)
				{
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
		}
		
		// Sets isTouched directly instead of calling the base SetTouched, and the overlay follows
		// the touched state.
		isTouched = touched;
		selected.renderer.enabled = touched;
	}

	/***************************************************************************/
	public override void SetSelected(bool selected)
	{
		// Mirrors SetTouched: the mesh changes only on a change of selection and is chosen by the
		// touched state. Unselecting a touched button gives touchedNotSelected.
		if (selected)
		{
			if (!isSelected)
			{
				if (isTouched)
				{
					meshFilter.sharedMesh = touchedSelected;
				}
				else
				{
					meshFilter.sharedMesh = normalSelected;
				}
				
				if(meshFilter.sharedMesh != null)
				{
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
		}
		else
		{
			if (isSelected)
			{
				if (isTouched)
				{
					meshFilter.sharedMesh = touchedNotSelected;
				}
				else
				{
					meshFilter.sharedMesh = normalNotSelected;
				}
				
				if(meshFilter.sharedMesh != null)
				{
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
		}
		
		isSelected = selected;
	}
	
	
	/***************************************************************************/
	public override void ApplyHudElementEffects()
	{
		mInit = true;
		
		// In the first-time selection, the touched look follows activation every frame.
		if (menuManager.GetGameState() == GameState.SelectLanguageFirstTime)
		{
			SetTouched(isElementActivated());
		}
		
		// Picking the language that is already current does nothing, so the menu is reloaded only
		// on a real change.
		if (isElementActivated() && menuManager.GetGameState() != GameState.SelectLanguageFirstTime)
		{
			if (textManager.GetSelectedLanguage() != language)
			{
				textManager.SetSelectedLanguage(language);
				
		        for(int i = 0; i < languageToggles.Length; i++)
				{
					// Check to be sure that we are not still initializing
					if(languageToggles[i].isAddedToHudManager)
			        {
						if (textManager.GetSelectedLanguage() == languageToggles[i].language)
				        {
							// The toggle for the new language is both selected and touched, and
							// every other toggle is cleared of both.
							languageToggles[i].SetSelected(true);
							languageToggles[i].SetTouched(true);
				        }
				        else
				        {
							languageToggles[i].SetSelected(false);
							languageToggles[i].SetTouched(false);
				        }
					}
				}
				
				// The menu state is reloaded after the language and toggles are updated.
				menuManager.ReloadState();
			}
		}
		else if (isElementPressUpAndFingerReleased() && menuManager.GetGameState() == GameState.SelectLanguageFirstTime)
		{
			// The first-time choice happens on release and does not refresh the other toggles,
			// because the state then switches to the main menu.
			textManager.SetSelectedLanguage(language);
			
			menuManager.SetGameState(GameState.MainMenu);
		}
				
		if (isElementPressDown())
		{
			PlaySound();
		}
	}
	
	/// <summary>
	/// Sets the mesh without recalculating dimensions or touching the selected/touched flags.
	/// </summary>
	public void SetNormalNotSelected()
	{
		meshFilter.sharedMesh = normalNotSelected;
	}
}
