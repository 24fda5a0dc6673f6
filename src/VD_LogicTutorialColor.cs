/*
 * Runs a scripted tutorial that teaches the player to pick a terrain color from the palette and
 * paint a target area with it. It is a state machine that the base logic class steps through.
 * UpdateState runs each frame for the current state and returns the next one. ChangeState runs
 * one-time entry actions for the state being entered, then passes it to the base class. Entering
 * Step00 locks general input, shows the palette and stops the Born; later steps move a darkness
 * mask, light spark and arrows onto the palette, then the color button, then the particle nodes,
 * and Step09 gives input back. A HUD mouse icon, found by name in Initialize, is moved and blinked
 * by two coroutines to hint which button to press, and Pause and Unpause hide and restore it
 * together with the arrows.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class VD_LogicTutorialColor : VD_Logic
{
	private VD_HudManager hudManager;
	private VD_HudFocusPointLightSpark hudFocusLightSpark;
	private VD_HudFocusPointDarkness hudFocusDarkness;
	private VD_BrushManager brushManager;
	private VD_HudColor hudColor;
	private VD_GameCamera gameCamera;
	private VD_InputManager inputManager;
	private VD_HudPalette hudPalette;
	private VD_MenuManager menuManager;
	private VD_TutorialParticles tutorialParticles;
    private VD_HudTutorialArrow tutorialArrows;
    public Mesh TutorialMouseIdle;
    public Mesh TutorialMouseClickLeft;
	public Mesh TutorialMouseClickRight;
	
	/// <summary>
	/// Either "MouseRight" or "MouseLeft", chosen by UseMouseRight; the same string finds the icon
	/// object and adds or removes it from the HUD manager.
	/// </summary>
	private string mTutorialMouseClick;
	private VD_HudElementTextured hudMouse;
	
    public float mouseDisplacementSpeed = 0.7f;
    public float mTutorialMouseZPosition = -11;
	
	private VD_LogicBornTrigger tutorialTrigger;
	public GameEvent tutorialEvent;
	
	public VD_TextDisplay textToActivateWhenDone;
	public TerrainColor tutorialColor = TerrainColor.Blue;
	
	public float wakeTime = 1.5f;
	
	public float firstDarknessSpeed = 0.3f;
	public float darknessSpeed = 0.3f;

	public float colorScalingSpeed = 1;
	public float colorScalingAmount = 0.5f;
	
	private bool tutorialColorSelected = false;
	
	public bool setTutorialColorBeforeFirstStep = false;
	
	public bool triggerAlways = true;
	
	public bool skipFirst;
	public bool skipSecond;
	public bool skipThird;
	
	public float clickTime = 1;
	
	public string enabledArrowAtStep1;
	public string enabledArrowAtStep2;
	public string enabledArrowAtStep3;
	
	/// <summary>
	/// Limits for Step00 and Step02. They keep their default of zero, and entry resets
	/// currentElapsedTime to 0, so each of those steps ends on its first update.
	/// </summary>
	private float elapsedTimeStep00;
    private float elapsedTimeStep02;
    private float elapsedTimeStep05 = 0;
    private float elapsedTimeStep06 = 0;
    private float elapsedTimeStep08 = 0;
	
    /// <summary>
    /// Shared timer for every waiting state: ChangeState resets it to 0 on entry and the waiting
    /// cases add Time.deltaTime until it reaches that step's limit. Example: with wakeTime 1.5 at
    /// 60 fps, Wake lasts about 90 frames.
    /// </summary>
    private float currentElapsedTime;
	
    public bool UseMouseLeft = false;
    public bool UseMouseRight = false;
    /// <summary>
    /// Captured in Pause so that Unpause re-adds only what was on screen before.
    /// </summary>
    private bool wasVisibleBeforePause = false;
    private bool arrowsWereAddedBeforePause = false;
	
    protected bool IsBorn (VD_Physics p)
    {
		// Compares Unity instance IDs, so the match is by object identity, not by name.
		if (p.gameObject.GetInstanceID() == gameWorldManager.GetBorn().GetBornPhysics().gameObject.GetInstanceID())
		{
			return true;	
		}
		else
		{
			return false;	
		}
	}
	
    protected bool CheckTutorialTrigger()
    {
		return tutorialTrigger.IsActivated();
	}
	
    public override void Initialize ()
    {
		base.Initialize ();
		
		gameCamera = (VD_GameCamera) FindObjectOfType(typeof(VD_GameCamera));
		
		tutorialTrigger = GetComponentInChildren<VD_LogicBornTrigger>();
		
		// A color without a case here leaves hudColor unassigned, and Step03, Step04 and Step00
		// all use it.
		switch (tutorialColor)
		{
		case TerrainColor.Blue: 
			hudColor = GameObject.Find("HudBlue").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		case TerrainColor.Red:
			hudColor = GameObject.Find("HudRed").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		case TerrainColor.Black:
			hudColor = GameObject.Find("HudBlack").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		case TerrainColor.Brown:
			hudColor = GameObject.Find("HudBrown").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		case TerrainColor.Green:
			hudColor = GameObject.Find("HudGreen").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		case TerrainColor.Yellow:
			hudColor = GameObject.Find("HudYellow").GetComponent(typeof(VD_HudColor)) as VD_HudColor;
			break;
		}
		
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
		gameCamera = FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
		hudPalette = FindObjectOfType(typeof(VD_HudPalette)) as VD_HudPalette;
		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		// These elements come from the HUD manager's registry by name, so hudManager must be found
		// first.
		hudFocusDarkness = hudManager.GetHudElement("HudFocusPointDarkness") as VD_HudFocusPointDarkness;
		hudFocusLightSpark = hudManager.GetHudElement("HudFocusPointLightSpark") as VD_HudFocusPointLightSpark;
		tutorialParticles = GetComponentInChildren<VD_TutorialParticles>();
		
		tutorialArrows = GetComponentInChildren<VD_HudTutorialArrow>();
		
		wasVisibleBeforePause = false;
		
		// The left icon is the fallback whenever UseMouseRight is false, even if UseMouseLeft is
		// also false.
		if (UseMouseRight)
		{
			mTutorialMouseClick = "MouseRight";
			hudMouse = GameObject.Find(mTutorialMouseClick).GetComponent<VD_HudElementTextured>();
		}
		else
		{
			mTutorialMouseClick = "MouseLeft";
			hudMouse = GameObject.Find(mTutorialMouseClick).GetComponent<VD_HudElementTextured>();
		}
        // Removing the icon right away keeps it hidden until Step00, Step03 or Step07 adds it
        // back.
        hudManager.RemoveHudElement(mTutorialMouseClick);
    }
	
	public override void Unpause ()
	{
		base.Unpause ();
		
		if (wasVisibleBeforePause)
		{
	        hudManager.AddHudElement(mTutorialMouseClick);
		}
		
		if (arrowsWereAddedBeforePause)
		{
			AddArrows();
		}
	}
	
	public override void Pause ()
	{
		base.Pause ();
		
		// Visibility is read from the renderer, which Step09 turns off, so a pause after the
		// tutorial ends won't bring the icon back.
		wasVisibleBeforePause = hudMouse.renderer.enabled;
        hudManager.RemoveHudElement(mTutorialMouseClick);
		// RemoveArrows clears the flag, and Unpause reads it as it was before the pause.
		bool arrowsAdded = arrowsWereAddedBeforePause;
		RemoveArrows();
		arrowsWereAddedBeforePause = arrowsAdded;
	}
	
    protected override LogicState UpdateState ()
    {
		switch (currentState)
        {
        case LogicState.Idle: //Absolute Idle
			if(CheckTutorialTrigger())
			{
				// Starts when the event hasn't been recorded yet or when triggerAlways is set.
				// Step00 records the event, so with triggerAlways false a second trigger does
				// nothing.
				if(!gameWorldManager.EventHappened(tutorialEvent) | triggerAlways)
				{
					brushManager.ChangeMouseVisible(true);
            		return LogicState.Wake;
				}
            }
            break;
        
        case LogicState.Wake: //Waiting before the tutorial starts ****************************
            if (currentElapsedTime >= wakeTime)
            {
                return LogicState.Step00;
            }

            currentElapsedTime += Time.deltaTime;
            break;
            
        case LogicState.Step00:
            
            if (currentElapsedTime >= elapsedTimeStep00)
            {
                return LogicState.Step01;
            }
			
            currentElapsedTime += Time.deltaTime;
			
            break;
			
        case LogicState.Step01: //Showing and animating Palette ****************************
			
			// Recomputed every frame so the spark, darkness and arrows follow the palette's
			// current screen position.
			Vector2 posPalette = CalculateScreenPos(hudPalette.transform.position);
			
			hudFocusLightSpark.UpdateFocusPosition(posPalette); //关于点光源的东西！白色的太阳~
            hudFocusDarkness.UpdateFocusPosition(posPalette); //关于让屏幕变灰的东西！
            tutorialArrows.UpdateFocusPosition(posPalette);
			
			// Leaves as soon as the palette is in any state other than these three, which means
			// the player opened it, or at once when skipFirst is set.
			if( (hudPalette.GetPaletteState() != PaletteState.Idle && hudPalette.GetPaletteState() != PaletteState.ShowPaletteFolded && hudPalette.GetPaletteState() != PaletteState.MovingToIdle)
				|| skipFirst)
			{
				 return LogicState.Step02;
			}
			
			if (UseMouseLeft)
			{
				MouseAnimationSize();
			}
			
			break;
			
			
        case LogicState.Step02: //a small waiting **************************
            
            if (currentElapsedTime >= elapsedTimeStep02)
            {
                return LogicState.Step03;
            }
            
            currentElapsedTime += Time.deltaTime;
			
            break;

        case LogicState.Step03: //Mouse animation from Palette to HudColor ****************************
			
			// Step03's work is done in ChangeState, so this state lasts a single update.
			return LogicState.Step04;
			
        case LogicState.Step04: //Showing and animating HudColor ****************************
			
			Vector2 posHudColor = CalculateScreenPos(hudColor.transform.position);
			
			hudFocusLightSpark.UpdateFocusPosition(posHudColor);
            hudFocusDarkness.UpdateFocusPosition(posHudColor);
            tutorialArrows.UpdateFocusPosition(posHudColor);
			
			// Advances once the brush carries the tutorial color and the palette is idle, hiding,
			// folded or moving back, so the pick has finished. Right-mouse mode skips the check
			// and advances on the first update.
			if( (brushManager.GetSelectedBrushTerrainColor() == tutorialColor && (hudPalette.GetPaletteState() == PaletteState.Idle   ||   hudPalette.GetPaletteState() == PaletteState.HideColors || hudPalette.GetPaletteState() == PaletteState.HidePaletteUnfolded || hudPalette.GetPaletteState() == PaletteState.ShowPaletteFolded 	|| (hudPalette.GetPaletteState() == PaletteState.MovingToIdle))) 
				|| UseMouseRight)			{
						
				// Turns off control of both elements that Step00 turned on, once the pick is done.
				hudPalette.SetCanControl(false); //disable all part of the palette
				hudColor.SetCanControl(false);
			
				return LogicState.Step05;
			}
			
			if (UseMouseLeft)
			{
				MouseAnimationSize();
			}
			break;

        case LogicState.Step05: //a small waiting **************************
            
            if (currentElapsedTime >= elapsedTimeStep05)
            {	
                return LogicState.Step06;
            }
            
            currentElapsedTime += Time.deltaTime;
			
            break;
            
        case LogicState.Step06: //a small waiting **************************
            
            if (currentElapsedTime >= elapsedTimeStep06)
            {	
                return LogicState.Step07;
            }
            
            currentElapsedTime += Time.deltaTime;
			
            break;
            
        case LogicState.Step07: //Tutorial particles ****************************
			
            // Only the darkness is refocused on the node centre here; the spark and arrows were
            // hidden in Step05.
            Vector2 posNodes = CalculateScreenPos(tutorialParticles.GetCenterNodesPosition());
			
            hudFocusDarkness.UpdateFocusPosition(posNodes); //关于让屏幕变灰的东西～
			
			// The hint ends when the nodes are painted the right color, or at once with skipThird.
			if(tutorialParticles.IsPaintedOfRightColor() || skipThird)
			{
				return LogicState.Step08;	
			}
			

			// The icon follows the particle creator: its offset from the camera, lowered by 40 on
			// y, is divided by the game size to give the fractions the HUD icon uses.
			Vector3 lPos = tutorialParticles.GetCurrentCreator() - gameCamera.transform.position;
			
			lPos+=new Vector3(0,-40,0);
			
			hudMouse.transform.position = new Vector3(lPos.x/VD_ConfigurationManager.GetInstance().GetGameSize().x, lPos.y/VD_ConfigurationManager.GetInstance().GetGameSize().y, mTutorialMouseZPosition);

	
			hudMouse.RecalculateInitialTransform();
			hudMouse.RecalculateTransforms();
			
			Color col = hudMouse.renderer.material.GetColor("_Color");
			
			// Within 15 units of the first node the icon fades in at 0.6 alpha per second and
			// shows the click mesh above 0.7. Near the last node it fades out and shows the idle
			// mesh below 0.7. In between it clicks and fades in. Example: from alpha 0 at entry,
			// 0.7 is reached after about 1.17 s.
			if (hudMouse.transform.position.x < tutorialParticles.GetNode(0).x + 15)
			{
				col.a += 0.6f * Time.deltaTime;
				
				if (col.a > 1)
				{
					col.a = 1;
				}
				
				if (col.a > 0.7f)
				{
					if(UseMouseRight)
					{
					hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickRight;
					}
					else  if(UseMouseLeft)
					{
						hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickLeft;
					}
				}
				else
				{
						hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseIdle;
				}
			}
			else if (hudMouse.transform.position.x > tutorialParticles.GetNode(tutorialParticles.GetNumberOfNodes()-1).x - 15)
			{
				col.a -= 0.6f * Time.deltaTime;
				if (col.a < 0)
				{
					col.a = 0;
				}
				
				if (col.a < 0.7f)
				{
					hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseIdle;
				}
				else
				{
					if(UseMouseRight)
					{
						hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickRight;
					}
					else  if(UseMouseLeft)
					{
						hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickLeft;
					}
				}
			}
			else
			{
				if(UseMouseRight)
				{
					hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickRight;
				}
				else  if(UseMouseLeft)
				{
					hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseClickLeft;
				}
				col.a += 0.6f * Time.deltaTime;
				if (col.a > 1)
				{
					col.a = 1;
				}
			}

			// Color is a struct, so the edited copy must be written back to the material every
			// frame.
			hudMouse.renderer.material.SetColor("_Color", col);

			break;
			
        case LogicState.Step08: //a small waiting ****************************
            
            if (currentElapsedTime >= elapsedTimeStep08)
            {
                return LogicState.Step09;
            }

             currentElapsedTime += Time.deltaTime;
			
			// Hides the particles while the area is painted correctly and shows them again
			// whenever it isn't.
			CheckTutorialParticles();
			
            break;
            
		case LogicState.Step09: //tutorial done ****************************
			
			// Step09 has no exit, so this check keeps running for as long as the logic updates.
			CheckTutorialParticles();
			
			break;
    	default:
            break;        
        }
        
        return currentState;
    }
	
	private void CheckTutorialParticles()
	{
		if (tutorialParticles.IsPaintedOfRightColor())
		{
			tutorialParticles.Hide();
		}
		else
		{
			tutorialParticles.Show();
		}
	}
	
    /// <summary>
    /// Puts the arrows on the HUD but leaves them hidden; they appear only when a step calls
    /// SetFocusPoint and Show. The flag tells Unpause to re-add them.
    /// </summary>
    private void AddArrows ()
    {
        hudManager.AddHudElement(tutorialArrows.name);
		
        tutorialArrows.ForceHide();
		
		arrowsWereAddedBeforePause = true;
    }
    
    private void RemoveArrows ()
    {
        tutorialArrows.ForceHide();
        hudManager.RemoveHudElement(tutorialArrows.name);
		
		arrowsWereAddedBeforePause = false;
    }

    protected override void ChangeState (LogicState newState)
    {
		switch (newState)
        {
        case LogicState.Idle: //Absolute Idle
			
			// Entering Idle clears every focus effect and the particles; the arrows are added but
			// stay hidden.
			tutorialParticles.Hide();
			hudFocusLightSpark.ForceHide();
            hudFocusDarkness.ForceHide(); //关于让屏幕变灰的东西～
			
            AddArrows();

            break;
        
        case LogicState.Wake: //Waiting before the tutorial starts ****************************
            
            currentElapsedTime = 0;
			
            break;
        
        case LogicState.Step00: //Adding elements to the scene ****************************
            
			currentElapsedTime = 0;
			
			// The event is recorded when the tutorial starts, not when it ends, so the Idle check
			// already sees it on a later trigger.
			gameWorldManager.SetGameEventHappened(tutorialEvent);
			
			
			hudPalette.GetNewColor(tutorialColor); //show the first color
				
			// The color is preselected only when skipFirst is off. For blue the white particle is
			// forced on here, and Step05 turns it off again.
			if(setTutorialColorBeforeFirstStep && !skipFirst)
			{
				if (tutorialColor == TerrainColor.Blue)
				{
					brushManager.ForceWhiteParticle(true);
				}
				
				brushManager.SetSelectedBrushColor(tutorialColor);
			}
			
			
			if (!hudPalette.isAddedToHudManager) //清空 input manager
			{
				inputManager.ResetMousePosition();
			}
			
			hudManager.AddHudElement("HudTerrainPainter");
			hudManager.AddHudElement("HudPalette");
			hudManager.RemoveHudElement("HudObjectPainter");
			
			
			menuManager.SetDoNotAddPalette(false);
			
			
			// Skipped only when both skips are set and the palette is already idle; the argument
			// is false when skipFirst is set.
			if(!skipFirst || !skipSecond || hudPalette.GetPaletteState() != PaletteState.Idle)
			{
				hudPalette.SetShowFoldedPaletteState(!skipFirst);
			}
			
			
			gameWorldManager.GetBorn().GetAura().SetColor(tutorialColor);
			gameWorldManager.GetBorn().GetAura().ForceToTargetColor();
			
			gameWorldManager.GetBorn().Stop();
			
			// All input is disabled, then only the palette, the color button and the left mouse
			// button are allowed; right-mouse mode swaps the two buttons below.
			inputManager.DisableControl(); //总闸门 ~ 现在不能任意操作啦~
			hudPalette.SetCanControl(true); //enable the palette to be shown
			hudColor.SetCanControl(true);
			
			inputManager.SetCanControlMouseLeft(true);
			inputManager.SetCanControlMouseRight(false);
			if(UseMouseLeft)
			{
			
				// Places the icon relative to the palette: the offset from the camera, shifted by
				// -170 and -70, divided by the game size.
				hudMouse.transform.position = new Vector3( (hudPalette.transform.position.x - gameCamera.transform.position.x - 170)/VD_ConfigurationManager.GetInstance().GetGameSize().x
				                                          , (hudPalette.transform.position.y - gameCamera.transform.position.y - 70)/VD_ConfigurationManager.GetInstance().GetGameSize().y
				                                        , mTutorialMouseZPosition); //Pequeno ajuste para colocar as flechas em posicoes melhores
				hudMouse.RecalculateInitialTransform();
				hudMouse.RecalculateTransforms();
				// With skipFirst the icon stays off the HUD until Step03 or Step07 adds it.
				if(!skipFirst)
					hudManager.AddHudElement(mTutorialMouseClick);
			}
			
			
			if(UseMouseRight)
			{
				
				inputManager.SetCanControlMouseLeft(false);
				inputManager.SetCanControlMouseRight(true);
				
				hudMouse.transform.position = new Vector3( (hudPalette.transform.position.x - gameCamera.transform.position.x - 170)/VD_ConfigurationManager.GetInstance().GetGameSize().x
				                                          , (hudPalette.transform.position.y - gameCamera.transform.position.y - 70)/VD_ConfigurationManager.GetInstance().GetGameSize().y
				                                          , mTutorialMouseZPosition); //Pequeno ajuste para colocar as flechas em posicoes melhores

				hudMouse.RecalculateInitialTransform();
				hudMouse.RecalculateTransforms();
				if(!skipFirst)
					hudManager.AddHudElement(mTutorialMouseClick);
			}
				
			break;
        
		case LogicState.Step01: //showing HudPalette ****************************
		
			currentElapsedTime = 0;
			// With both skips nothing happens; with skipFirst alone the palette opens without the
			// player; otherwise the focus effects are aimed at the palette.
			if(skipFirst && skipSecond)
			{
				//do nothing
			}
			else if (skipFirst)
			{
				hudPalette.ForceOpenPalette();
			}
			else
			{
				//***************************

				Vector2 posPalette = CalculateScreenPos(hudPalette.transform.position);
				hudPalette.SetAutoScaling(colorScalingAmount, colorScalingSpeed);
				
				// The offsets are in normalized screen units. For example, on a usable area 1600
				// pixels wide, 0.06 moves the spark 96 pixels right.
				posPalette.x += 0.06f;
				posPalette.y += 0.02f;
				
				VD_HudLightSparkElementParameters lParams = new VD_HudLightSparkElementParameters();
	            lParams.rotationSpeed = 1;
	            lParams.baseScale = 400;
	            lParams.scalingTransitionSpeedShow = 0.5f;
	            lParams.scalingTransitionSpeedHide = 0.5f;
				lParams.autoScalingSpeed = 0.5f;
				lParams.autoScalingAmount = 0.15f;
	
	            hudFocusLightSpark.SetFocusPoint(posPalette, 0.5f, HudAlignment.BottomLeft, lParams); //um pontinho iluminado, alem da nossa mascara gigante
	            hudFocusLightSpark.ForceHide();
	            hudFocusLightSpark.Show();
	
	            hudFocusDarkness.SetFocusPoint(DarknessType.FullDarkness, posPalette, -0.001f, HudAlignment.BottomLeft, firstDarknessSpeed, true, new Vector3(1100, 1100, 1), new Vector3(10000, 10000, 1), 0.75f, false); //关于让屏幕变灰的东西。
	            hudFocusDarkness.ForceHide();
	            hudFocusDarkness.Show();
	            
	            tutorialArrows.SetFocusPoint(posPalette, -0.0015f, HudAlignment.BottomLeft, 0, 70, 1, enabledArrowAtStep1);
	            tutorialArrows.ForceHide();
	            tutorialArrows.Show();
				
				// Started by name so that Step07 can stop it with StopCoroutine("MouseClick");
				// Unity only stops string-started coroutines that way.
				if(UseMouseLeft)
					StartCoroutine("MouseClick",TutorialMouseClickLeft);
				if(UseMouseRight)
					StartCoroutine("MouseClick",TutorialMouseClickRight);
			}
			break;
			
		case LogicState.Step02: //Mouse animation from Palette to HudColor 打酱油， 将鼠标处理为无， 但是还是会进行下一个阶段~
			
			currentElapsedTime = 0;
			
			// With skipFirst, Step01 never set up its effects, so there is nothing to hide or
			// animate.
			if(!skipFirst)
			{
				hudPalette.DisableAutoScaling();
		
				hudFocusDarkness.Hide();
				hudFocusLightSpark.ForceHide();
	 			tutorialArrows.ForceHide();
				
				// Glides the icon from its initial position to a point offset by -220 and -90 from
				// the palette, in game-size fractions, at mouseDisplacementSpeed.
				if(UseMouseLeft)
				StartCoroutine(MouseAnimation(new Vector3( (hudPalette.transform.position.x - gameCamera.transform.position.x - 220)/VD_ConfigurationManager.GetInstance().GetGameSize().x
				                                          , (hudPalette.transform.position.y - gameCamera.transform.position.y - 90)/VD_ConfigurationManager.GetInstance().GetGameSize().y
				                                          , mTutorialMouseZPosition), mouseDisplacementSpeed));
				
			}
			
			break;
			
			
		case LogicState.Step03: //Showing HudColor需要显示颜色的灯~ ****************************
			
			
			currentElapsedTime = 0;

			// With skipSecond the color button gets no focus effects, and the icon isn't re-added
			// here.
			if(!skipSecond)
			{
				if(UseMouseLeft || UseMouseRight)
				hudManager.AddHudElement(mTutorialMouseClick);
				
				Vector2 posHudColor = CalculateScreenPos(hudColor.transform.position);
				
				VD_HudLightSparkElementParameters lParams = new VD_HudLightSparkElementParameters();
	            lParams.rotationSpeed = 1;
	            lParams.baseScale = 400;
	            lParams.scalingTransitionSpeedShow = 0.5f;
	            lParams.scalingTransitionSpeedHide = 0.5f;
				lParams.autoScalingSpeed = 0.5f;
				lParams.autoScalingAmount = 0.15f;
	
	            hudFocusLightSpark.SetFocusPoint(posHudColor, 0.5f, HudAlignment.BottomLeft, lParams); //显示小小的太阳～
				
				
	            hudFocusLightSpark.ForceHide();
	            hudFocusLightSpark.Show();
	
	            hudFocusDarkness.SetFocusPoint(DarknessType.FullDarkness, posHudColor, -0.001f, HudAlignment.BottomLeft, darknessSpeed, true, new Vector3(1100, 1100, 1), new Vector3(10000, 10000, 1), 0.75f, false); //显示黑幕～
	            hudFocusDarkness.ForceHide();
	            hudFocusDarkness.Show();
				
	            tutorialArrows.SetFocusPoint(posHudColor, -0.0015f, HudAlignment.BottomLeft, 0, 70, 1, enabledArrowAtStep2);//显示箭头～
	            tutorialArrows.ForceHide();
	            tutorialArrows.Show();
				
				hudColor.SetAutoScaling(colorScalingAmount, colorScalingSpeed);
			}
			
			break;
		
		case LogicState.Step04: //*********************************
			
			// When the color step is skipped, fast access is opened directly; right-mouse mode
			// uses whatever color the brush already holds.
			if(skipSecond)
			{
				if(UseMouseRight)
				{
					hudPalette.ActivateFastAccess(brushManager.GetSelectedBrushTerrainColor());
				}
				else 
				{
					hudPalette.ActivateFastAccess(tutorialColor);
				}
			}
			break;
		
		case LogicState.Step05: //********************************
			
			currentElapsedTime = 0;
			
			if(skipSecond)
			{
				//do nothing
			}
			else
			{
				hudFocusDarkness.Hide();
				hudFocusLightSpark.ForceHide();
	 			tutorialArrows.ForceHide();
			}
			
			// Undoes the ForceWhiteParticle(true) that Step00 applies for blue.
			if (tutorialColor == TerrainColor.Blue)
			{
				brushManager.ForceWhiteParticle(false);
			}
			
			break;
			
			
		case LogicState.Step06:
			
			currentElapsedTime = 0;
			
			break;
			
			
		case LogicState.Step07: //*******************************
			
			currentElapsedTime = 0;
			
			if(!skipThird)
			{
				Vector2 posNodes = CalculateScreenPos(tutorialParticles.GetCenterNodesPosition());
				
				hudFocusDarkness.SetFocusPoint(DarknessType.FullDarkness, posNodes, -0.001f, HudAlignment.BottomLeft, darknessSpeed, true, new Vector3(1200, 1200, 1), new Vector3(10000, 10000, 1), 0.75f, false); //让屏幕变灰~
	            hudFocusDarkness.ForceHide();
	            hudFocusDarkness.Show();
			}
			// Painting is allowed only from here on; the palette and color controls were turned
			// off when Step04 ended.
			hudManager.GetHudElement("HudTerrainPainter").SetCanControl(true);
			
			CheckTutorialParticles();
			
			if(UseMouseLeft)
			{
			
            hudManager.AddHudElement(mTutorialMouseClick);
			
			// Alpha starts at 0 so that Step07's update can fade the icon in.
			Color lHudSpriteColor = hudMouse.renderer.material.GetColor("_Color");
			lHudSpriteColor.a = 0;
			hudMouse.renderer.material.SetColor("_Color", lHudSpriteColor);
			}
			
			
			if(UseMouseRight)
			{
				
				hudManager.AddHudElement(mTutorialMouseClick);
				
				Color lHudSpriteColor = hudMouse.renderer.material.GetColor("_Color");
				lHudSpriteColor.a = 0;
				hudMouse.renderer.material.SetColor("_Color", lHudSpriteColor);
			}
			
			StopCoroutine("MouseClick"); //停止鼠标变化
            hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseIdle;
			  
			break;
			
			
		case LogicState.Step08:
			
			currentElapsedTime = 0;
						
			// Hides the icon by alpha and by removing it from the HUD, in either mouse mode.
			if(UseMouseLeft)
			{
			Color lHudSpriteColor = hudMouse.renderer.material.GetColor("_Color");
			lHudSpriteColor.a = 0;
			hudMouse.renderer.material.SetColor("_Color", lHudSpriteColor);
			hudManager.RemoveHudElement(mTutorialMouseClick);
			}
			
			if(UseMouseRight)
			{
				
				Color lHudSpriteColor = hudMouse.renderer.material.GetColor("_Color");
				lHudSpriteColor.a = 0;
				hudMouse.renderer.material.SetColor("_Color", lHudSpriteColor);
				hudManager.RemoveHudElement(mTutorialMouseClick);
			}
			
			// The darkness was set up only when skipThird was off, so it is hidden only in that
			// case.
			if(!skipThird)
			{
				hudFocusDarkness.Hide();
				
				tutorialArrows.ForceHide();
			}

			break;
			
			
		case LogicState.Step09:
			
			currentElapsedTime = 0;
			// Removing the arrows also clears the pause flag, so a later Unpause won't bring them
			// back.
			RemoveArrows();
			
			// Gives back the general input that Step00 disabled.
			inputManager.EnableControl();
			
			if(textToActivateWhenDone != null)
				textToActivateWhenDone.ActivateTextEnabler();
			
			if(UseMouseLeft)
			{
				// Turning off the renderer also makes Pause record the icon as hidden.
				hudMouse.renderer.enabled = false;
			}
			
			
			if(UseMouseRight)
			{
				hudMouse.renderer.enabled = false;
			}
			
			break;
			
			
    	default:
            break;        
        }
        
        base.ChangeState (newState);
    }
	
	private Vector2 CalculateScreenPos(Vector3 worldPos)
	{
		// Screen pixels minus the black border, divided by the usable size, give fractions of the
		// bordered area. Example: x 1000 with a 160-pixel border and 1600-pixel width gives
		// (1000-160)/1600 = 0.525.
		worldPos = gameCamera.camera.WorldToScreenPoint(worldPos);
	
        return new Vector2((worldPos.x - VD_ConfigurationManager.GetInstance().GetBlackBorderX()) / VD_ConfigurationManager.GetInstance().GetScreenWithoutBordersWidth(), (worldPos.y - VD_ConfigurationManager.GetInstance().GetBlackBorderY()) / VD_ConfigurationManager.GetInstance().GetScreenWithoutBordersHeight());
	}
	
    
    /// <summary>
    /// Swaps between the idle and click meshes every clickTime seconds until it is stopped; one
    /// full cycle lasts 2 × clickTime, 2 s by default.
    /// </summary>
    IEnumerator MouseClick(Mesh aMeshClick) {
        hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseIdle;
        while (true)
        {
            yield return new WaitForSeconds(clickTime);
			hudMouse.GetComponent<MeshFilter>().mesh = aMeshClick;
            yield return new WaitForSeconds(clickTime);
			hudMouse.GetComponent<MeshFilter>().mesh = TutorialMouseIdle;
    	}
    }

    /// <summary>
    /// Moves the icon in a straight line at aVelocityMultiplier units per second until the x part
    /// of the distance covered reaches the x distance to aGoTo, then snaps it to aGoTo. Example:
    /// from (0,0) to (0.3,0.4) the direction is (0.6,0.8), so it ends at distance 0.5, about 0.71 s
    /// at speed 0.7.
    /// </summary>
    IEnumerator MouseAnimation(Vector3 aGoTo, float aVelocityMultiplier) {
        Vector3 initPos = hudMouse.GetInitialPosition();

        Vector3 lDirection = aGoTo - initPos;
        lDirection.z = 0;
        lDirection.Normalize();
        float totalDisplacementX = Mathf.Abs(aGoTo.x - initPos.x);

        float currentDisplacement = 0;
        Vector3 lPos = initPos;
        while (Mathf.Abs(currentDisplacement*lDirection.x) < totalDisplacementX)
        {
            currentDisplacement += aVelocityMultiplier * Time.deltaTime;
			
            lPos = initPos
                + new Vector3(lDirection.x * currentDisplacement,
                            	lDirection.y * currentDisplacement,
                            	lDirection.z * currentDisplacement);
            yield return null;
            // Each frame applies the position computed before the yield, so the last step lands on
            // aGoTo through the snap after the loop.
            hudMouse.transform.position = lPos;
			// Resetting the scale each frame undoes MouseAnimationSize's pulsing while the icon
			// moves.
			hudMouse.transform.localScale = hudMouse.GetInitialScale();
            hudMouse.RecalculateInitialTransform();
            hudMouse.RecalculateTransforms();
        }
		
		hudMouse.transform.position = aGoTo;
		hudMouse.transform.localScale = hudMouse.GetInitialScale();
        hudMouse.RecalculateInitialTransform();
        hudMouse.RecalculateTransforms();
    }
	
	private void MouseAnimationSize()
	{
		Vector3 newscale = hudMouse.GetInitialScale();
		// |sin|/8 keeps the factor between 1 and 1.125, with a period of π, about 3.14 s.
		float incScale = 1 + Mathf.Abs(Mathf.Sin(Time.time) / 8);
		
		newscale.x *= incScale;
		newscale.y *= incScale;
		
    	hudMouse.transform.localScale = newscale;
		
		hudMouse.RecalculateTransforms();
	}
}
