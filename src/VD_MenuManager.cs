/*
 * Runs the game's menu and pause flow as one state machine over GameState. SetGameState handles
 * each change: it pauses or unpauses the game world, ends the old state, then starts the new one,
 * sending some main-menu moves through a void transition state first. Start… methods add named HUD
 * elements and set focus, and their End… partners remove the same names and clear focus. Update
 * polls the few states that wait on something, such as keyboard entry, the ad screen, delayed
 * level-button refreshes and the first-time main-menu delay. Initialize must run first, since it
 * finds the managers and creates the keyboard reader.
 */
using UnityEngine;

/// <summary>
/// Derives from VD_Manager, which supplies the Initialize being overridden and the canStartUpdating
/// flag that Update checks before doing any work.
/// </summary>
public class VD_MenuManager : VD_Manager {
	
	//Membervariables
	protected GameState currentGameState;
	//Member, where we store previous state which allows us to pause game and return from wherever we came
	protected GameState gameStateBeforePause;
	//Member, where we store the next game state we will go to. This allows us to know where to go to in the void transition
	protected GameState nextGameState;
	
	//Managers and controllers
	private VD_HudMenuBackgroundControllerMainMenu mainMenuVoidController = null;
	/// <summary>
	/// Filled by Initialize through FindObjectOfType. Every HUD add, remove and focus call goes
	/// through hudManager, so Initialize must have found one before any state change.
	/// </summary>
	private VD_HudManager hudManager = null;	
	private VD_GameWorldManager gameWorldManager = null;
	private VD_InputManager inputManager = null;
	private VD_ProfileManager profileManager = null;
	private VD_TextManager textManager = null;
	private VD_AudioManager audioManager = null;
	private VD_HudLoading hudLoading = null;
	private VD_BrushManager brushManager = null;
	private VD_AddsManager addsManager = null;
	/// <summary>
	/// Set only by InitializeMinigameController. The minigame finish state checks it before showing
	/// or hiding the trophy, so it may stay unset.
	/// </summary>
	private VD_MiniGameController mMinigameController = null;
	/// <summary>
	/// Public, but Initialize replaces it with a new RateApp. Each start of the main menu asks it
	/// to run its rating prompt.
	/// </summary>
	public RateApp rateApp = null;
	
	//Sound played when a confirmation screen appears
	public string alertSound = "FxAlert";

	//Main menu scene objects
	private GameObject quadMainMenu = null;
	/// <summary>
	/// Found together with quadMainMenu in InitializeLevel. SetGameState toggles these renderers
	/// only when quadMainMenu was found, and then uses both of them directly, so a scene that has
	/// the quad must also have both of these objects.
	/// </summary>
	private GameObject costatsR = null;
	private GameObject costatsL = null;

	//If we start de game for the first time, we need to show a white screen to make smooth transition
	public float startingMenuForFirstTimeDelay = 2.0f;
	//We need to wait a bit to finish the loading
	private float elapsedTimeSinceMainMenuStart;
	/// <summary>
	/// Set by StartingMenuForFirstTime. While it is true and the state is MainMenu, Update keeps
	/// the loading screen up and counts time until startingMenuForFirstTimeDelay, then clears it.
	/// Leaving the main menu also clears it.
	/// </summary>
	private bool sartingMenuForFirstTime = false;
	/// <summary>
	/// Counts frames too slow to add to the elapsed time. The MainMenu case in Update compares it
	/// with mFramesToChangeTime.
	/// </summary>
	private float mCurrentFrame;
	/// <summary>
	/// A frame counts toward the first-time delay only if its deltaTime is below this value. Reset
	/// sets it to 0.2 and Update raises it by 0.1 after a run of slow frames. Before any Reset it
	/// is 0, so no frame counts until the first raise.
	/// </summary>
	private float mTimeToWait;
	/// <summary>
	/// Slow frames are counted past this value before mTimeToWait is raised. With 20, the 21st slow
	/// frame since the last raise triggers the raise.
	/// </summary>
	private float mFramesToChangeTime = 20.0f;

	//Some variables to hop between states
	public float appearingBackgroundsZ = 301.0f;
	public float currentBackgroundsZ = 300.0f;
	/// <summary>
	/// The target held while a void transition state is current. UpdateVoidTransition passes it to
	/// SetGameState once the background controller has stopped animating.
	/// </summary>
	private GameState stateAfterVoidTransition;
	/// <summary>
	/// Set by DoFadeOutAndLoadFirstLevel. UpdateDoLoadingFirstLevel clears it once the loading
	/// screen is opaque, so each fade requests the first level only once.
	/// </summary>
	private bool doLoadingFirstLevel = false;	
	/// <summary>
	/// Passed to the game world when LoadingPlayMode or LoadingCutSceneStoryTelling starts. It must
	/// be set beforehand through SetCurrentLevelNumber.
	/// </summary>
	private int currentLevelNumber = 0;
	/// <summary>
	/// Two-step flag for the ad screen. It is reset on entering the screen and set once the loading
	/// screen is asked to show. UpdateAddsScreen then requires it before loading the level.
	/// </summary>
	private bool addLoadingScreenDone = false;
	
	//Last world shown in the level selector
	private int mLastLevelSelector = 0;
	
	//Keyboard Input
	private VD_KeyboardInput keyboardInput = null;
	
	//Delete/Select Profile
	private int currentProfileSlot = 0;
	/// <summary>
	/// The slot shown on the delete confirmation screen. currentProfileSlot above is the separate
	/// slot used for name entry and for the profile created when first-time name entry ends.
	/// </summary>
	private int profileSlotToDelete = 0;
	
	//Selecting challenge level
	private bool activateUpdateChallengeModeLevels = false;
	
	//Initializing level with Palette or not
	private bool doNotAddPalette = false;
	
	/// <summary>
	/// Returns the menu's session memory to its defaults, including the first-time flag, the
	/// slow-frame tracking and the remembered level-selector world. It calls keyboardInput.Reset,
	/// so Initialize must already have created keyboardInput. It does not change currentGameState.
	/// </summary>
	public void Reset()
	{
		keyboardInput.Reset();
		currentProfileSlot = 0;
		SetDoNotAddPalette(false);
		mLastLevelSelector = 0;
		sartingMenuForFirstTime = false;
		mCurrentFrame = 0;
		mTimeToWait = 0.2f;
	}

	/// <summary>
	/// The name-entry profile button receives this slot when that state starts. When first-time
	/// name entry ends with text, CreateProfile also uses this slot.
	/// </summary>
	public void SetCurrentInputProfileSlot(int slot)
	{
		currentProfileSlot = slot;
	}
	
	public void SetProfileSlotToDelete(int slot)
	{
		profileSlotToDelete = slot;
	}
	
	public int GetProfileSlotToDelete()
	{
		return profileSlotToDelete;
	}

	/// <summary>
	/// When true, StartPlayingGameState does not add the terrain painter, even if a colour has been
	/// collected. Reset sets it back to false.
	/// </summary>
	public void SetDoNotAddPalette(bool dontAdd)
	{
		doNotAddPalette = dontAdd;
	}
	
	public bool GetDoNotAddPalette()
	{
		return doNotAddPalette;
	}
	
	/// <summary>
	/// Looks up the other managers once with FindObjectOfType. It also needs a scene object named
	/// HudLoading with a VD_HudLoading component, because later states use hudLoading directly.
	/// </summary>
	public override void Initialize() 
	{	
		//Find corresponding object from the scene
		base.Initialize();
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;		
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		profileManager = FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
		textManager = FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager;
		audioManager = FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;
		addsManager = FindObjectOfType(typeof(VD_AddsManager)) as VD_AddsManager;
		brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
		
		// A new RateApp is created on every Initialize and is given the game world and profile
		// managers it works with.
		rateApp = new RateApp();
		rateApp.Initialize(gameWorldManager, profileManager);
		
		hudLoading = GameObject.Find("HudLoading").GetComponent(typeof(VD_HudLoading)) as VD_HudLoading;
		doLoadingFirstLevel = false;
		// NotInitialized is not a state callers request, so the first SetGameState for any real
		// state passes the same-state check and runs.
		currentGameState = GameState.NotInitialized;

		//Register all objects for starting position		
		hudManager.AddHudElement("HudLoaderLevelPerc");
		hudManager.AddHudElement("HudLoading");
		hudManager.AddHudElement("HudLoadingBall");
		hudManager.AddHudElement("HudLoadingStars");
		hudManager.AddHudElement("HudFocusPointLightSpark");
		hudManager.AddHudElement("HudFocusPointDarkness");
		hudManager.GetHudElement("HudFocusPointLightSpark").ForceHide();
		
		sartingMenuForFirstTime = false;
		activateUpdateChallengeModeLevels = false;
		
		//Keyboard Input initializations
		keyboardInput = new VD_KeyboardInput();
		// keyboardInput is created just before this call. Reset, GetKeyboardInput and the
		// name-entry states therefore depend on Initialize having run.
		keyboardInput.Initialize(inputManager);
		
		//Text pack load
		textManager.LoadTextPack("Menu");
		
		//If Beta add beta symbol
		if(gameWorldManager.isBeta)
			hudManager.AddHudElement("HudBetaDebug");
	}
	
	/// <summary>
	/// Looked up separately from Initialize. If no VD_MiniGameController is in the scene, the field
	/// is null and the finish state skips its trophy calls.
	/// </summary>
	public void InitializeMinigameController()
	{
		mMinigameController = FindObjectOfType(typeof(VD_MiniGameController)) as VD_MiniGameController;
	}

	/// <summary>
	/// StartGameState plays this before the delete-profile, back-to-main-menu, reset-level and
	/// new-game confirmations, using the public alertSound name.
	/// </summary>
	private void PlayAlertSound()
	{
		audioManager.PlayFx(alertSound, gameObject, true);
	}
	public string GetKeyboardInput()
	{
		return keyboardInput.GetInput();
	}
	
	public void SetCurrentLevelNumber(int levelNumber)
	{
		currentLevelNumber = levelNumber;
	}
	
	/// <summary>
	/// Runs each frame in KeyboardInputProfileName. Once input is finished, a non-empty name goes
	/// to MainMenu and an empty one goes back to SelectProfileMenu. Until then it passes keys
	/// through UpdateKeyBoardInput.
	/// </summary>
	private void UpdateKeyboardInputProfileName()
	{
		//Check if input has been finished
		if(keyboardInput.FinishedReadingInput() == true)
		{
			if(keyboardInput.GetInput().CompareTo(string.Empty) != 0)
			{
				SetGameState(GameState.MainMenu);
			}
			else
			{
				SetGameState(GameState.SelectProfileMenu);
			}
		}
		else
		{
			UpdateKeyBoardInput();
		}
	}
	
	/// <summary>
	/// First-time variant of name entry. A finished, non-empty name starts the fade to the first
	/// level without changing state here. An empty finished input leaves the state waiting. The
	/// profile itself is created in EndGameState when this state is left.
	/// </summary>
	private void UpdateKeyboardInputProfileNameFirstTime()
	{
		//Check if input has been finished
		if(keyboardInput.FinishedReadingInput() == true)
		{
			if(keyboardInput.GetInput().CompareTo(string.Empty) != 0)
			{
				DoFadeOutAndLoadFirstLevel();
			}
			//else, User can play without entering a name, so don't block in this state
		}
		else
		{
			UpdateKeyBoardInput();
		}
	}
	
	/// <summary>
	/// Uses up the flag set by ActivateUpdateChallengeModeLevels. A request made during one frame
	/// therefore refreshes the level buttons once, on the next Update while a level selector is
	/// showing.
	/// </summary>
	private void UpdateSelectLevel()
	{
		if(activateUpdateChallengeModeLevels == true)
		{
			activateUpdateChallengeModeLevels = false;
			UpdateChallengeModeLevels();	
		}
	}

	/// <summary>
	/// Works in two steps across frames, and both wait until the ads manager reports the ad as
	/// skipped. First, with the loading screen clear, it starts showing that screen and sets
	/// addLoadingScreenDone. Later, once the screen is opaque, it loads the starting level. The
	/// flag stops the second step from firing on a screen that was already opaque before this fade
	/// began.
	/// </summary>
	private void UpdateAddsScreen()
	{
		//If we haven't skipped yet to start the level, skip the add with a fade in
		if(hudLoading.IsClear() && addsManager.IsAddSkipped())
		{
			hudLoading.Show();
			addLoadingScreenDone = true;
		}
		//We are done with the fade in, we can start the level
		else if(addLoadingScreenDone && hudLoading.IsOpaque() && addsManager.IsAddSkipped())
		{
			gameWorldManager.LoadLevel(gameWorldManager.startingLevel, true);
		}
	}
	
	/// <summary>
	/// Does nothing until the inherited canStartUpdating is true. The first-level load check runs
	/// before the state switch, so it works in any state, not only in the states listed below.
	/// </summary>
	private void Update()
	{
		if(canStartUpdating == false)
			return;
		
		UpdateDoLoadingFirstLevel();
		switch (currentGameState)
		{
		//Keys
		case (GameState.KeyboardInputProfileName):
			UpdateKeyboardInputProfileName();
			break;
		case (GameState.KeyboardInputProfileNameFirstTime):
			UpdateKeyboardInputProfileNameFirstTime();
			break;
		case (GameState.AddsScreen):
			UpdateAddsScreen();
			break;
		//Select levels
		case (GameState.SelectLevelMenuWorld01):
			UpdateSelectLevel();
			break;
		case (GameState.SelectLevelMenuWorld02):
			UpdateSelectLevel();
			break;
		case (GameState.SelectLevelMenuWorld03):
			UpdateSelectLevel();
			break;
		case (GameState.SelectLevelMenuWorld04):
			UpdateSelectLevel();
			break;
		case (GameState.SelectLevelMenuWorld05):
			UpdateSelectLevel();
			break;
		//Void transition
		case (GameState.VoidTransitionInside):
			break;
		case (GameState.VoidTransitionOutside):
			break;
		//Main menu, wait 2 seconds before starting
		case (GameState.MainMenu):
			// A frame adds to the elapsed time only if its deltaTime is under mTimeToWait. At
			// about 0.017 s per frame with mTimeToWait at 0.2, roughly 120 frames reach the 2 s
			// delay. If every frame takes 0.25 s, none count at first; after 21 such frames
			// mTimeToWait rises to 0.3, and then eight frames reach the delay.
			if(sartingMenuForFirstTime == true)
			{
				hudLoading.ForceShow();
				if(Time.deltaTime < mTimeToWait)
				{
					elapsedTimeSinceMainMenuStart +=  Time.deltaTime;
				}
				else
				{
					mCurrentFrame ++;
					if(mCurrentFrame > mFramesToChangeTime)
					{
						mTimeToWait += 0.1f;
						mCurrentFrame = 0;
					}
				}

				// Once the delay is reached, the loading screen is hidden and player control is
				// given back. Control was disabled in StartMainMenuGameState.
				if(elapsedTimeSinceMainMenuStart >= startingMenuForFirstTimeDelay)
				{
					sartingMenuForFirstTime = false;
					hudLoading.Hide();
					inputManager.EnableControl();
				}
			}
			break;
		default:
			break;
			
		}
	}
	
	/// <summary>
	/// Clears the flag before calling LoadLevel. The first level is therefore requested once per
	/// fade, even if the loading screen stays opaque on later frames.
	/// </summary>
	private void UpdateDoLoadingFirstLevel()
	{
		//Do load level if loading screen is opaque
		if(doLoadingFirstLevel && hudLoading.IsOpaque())
		{
			doLoadingFirstLevel = false;
			gameWorldManager.LoadLevel(gameWorldManager.firstLevel ,true);
		}
	}
	
	/// <summary>
	/// Starts the black loading screen and fades out the music. The level itself is loaded later by
	/// UpdateDoLoadingFirstLevel, on the first Update in which the screen reports opaque.
	/// </summary>
	public void DoFadeOutAndLoadFirstLevel()
	{
		//Do a fade out and load first level
		hudLoading.SetColor(LoadingColor.Black);
		hudLoading.Show(true,true);
		doLoadingFirstLevel = true;
		gameWorldManager.FadeOutSong();
	}
	
	//Called once on entering a void transition to go on with state after Void Transition
	private void UpdateVoidTransition()
	{
		// If the background controller is not animating, SetGameState enters the stored target at
		// once, which also ends the void state. Otherwise the void state stays current, with the
		// target held in stateAfterVoidTransition. mainMenuVoidController is set by
		// InitializeLevel or by the Force…Void methods, so one of those must have run.
		if(mainMenuVoidController.IsDoingAnimation() == false)
		{
			SetGameState(stateAfterVoidTransition);
			
		}
	}
	
	/// <summary>
	/// Chooses which world's level selector to open from a level number whose hundreds digit is the
	/// world. 100–199 gives world 1, and so on up to 500 and above for world 5. Anything under 100
	/// returns MainMenu.
	/// </summary>
	public GameState GetDefaultSelectLevelState()
	{
		int levelNumber;
		bool gameCleared =  profileManager.EventHappened(GameEvent.GameCleared) || gameWorldManager.IsChallengeModeActivated();
		
		//Automatically activate challenge mode if it's the first time beating the game
		//Add levels corresponding to challenge mod and move selected profile last level played
		if(gameCleared == true && profileManager.EventHappened(GameEvent.AutoActivateChallengeModeAnimationDone) == false)
		{
			// On the first clear of the game, before the auto-activate animation event has
			// happened, the selected profile's level is updated with 101, which GetLastLevelPlayed
			// maps to the first level of world 1.
			profileManager.UpdateSelectedProfileLevel(101,true,true);
		}
		
		// This branch applies when every challenge level but the last is cleared, the game is not
		// yet cleared in challenge mode, and no cleared-in-challenge animation is due for the last
		// level played. The selector then opens on the world of the last entry in levelNumbers.
		if(	gameWorldManager.HasToDoClearedInChallengeModeAnimation(profileManager.GetSelectedProfileLastLevelPlayed()) == false
			&& profileManager.EventHappened(GameEvent.ClearedAllLevelsInChallengeModeExceptLast) == true
			&& profileManager.EventHappened(GameEvent.GameClearedInChallengeMode) == false)
		{
			levelNumber = gameWorldManager.levelNumbers[gameWorldManager.levelNumbers.Length-1];
		}
		//Start challenge mode from the begining, if the player's already completed it and has tried other levels
		else if(gameCleared == true && profileManager.GetSelectedProfileLevel() > 500)
		{
			levelNumber = profileManager.GetSelectedProfileLastLevelPlayed();
		}
		//Start level mode from the begining
		else
		{
			levelNumber = profileManager.GetSelectedProfileLevel();
		}
		
		// Only the hundreds decide the result: 499 gives world 4, 500 gives world 5, and a level
		// of 0 gives MainMenu.
		if(levelNumber >= 500)
		{
			return GameState.SelectLevelMenuWorld05;
		}
		else if(levelNumber >= 400)
		{
			return GameState.SelectLevelMenuWorld04;
		}
		else if(levelNumber >= 300)
		{
			return GameState.SelectLevelMenuWorld03;
		}
		else if(levelNumber >= 200)
		{
			return GameState.SelectLevelMenuWorld02;
		}
		else if(levelNumber >= 100)
		{
			return GameState.SelectLevelMenuWorld01;
		}
		else
			return GameState.MainMenu;

	}

	/// <summary>
	/// Polls the keyboard reader and copies its text into the AssociatedText of the name-entry
	/// profile button each frame. BackToMainMenu is shown only while that text is not empty. The
	/// scene object is found by name on every call, so ProfileToInputName must exist while a
	/// name-entry state runs.
	/// </summary>
	private void UpdateKeyBoardInput()
	{
		keyboardInput.UpdateKeyboardInput();				
		//Update profile text being input
		TextMesh feedback = GameObject.Find ("ProfileToInputName").transform.FindChild("AssociatedText").GetComponent<TextMesh>();
		feedback.text = keyboardInput.GetInput();
		//Don't show back button if user hasn't typed yet.
		if(feedback.text.CompareTo(string.Empty) == 0)
		{
			hudManager.RemoveHudElement("BackToMainMenu");
		}
		else
		{
			hudManager.AddHudElement("BackToMainMenu");
		}
	}
	
	//Pause buttons	
	public bool IsPlayingGameState()
	{
		// True only for normal play and story cut scenes; pause and minigame states return false.
		return (currentGameState == GameState.Playing ||  currentGameState == GameState.CutSceneStoryTelling);
	}
	
	//Pause button extension
    public bool IsPauseGameState(GameState gameState)
    {
        // These are the states for which SetGameState pauses the game world and records
        // gameStateBeforePause. Moving to any state outside this list unpauses it. Minigame itself
        // is not listed, so it runs unpaused, while MinigameFinish is listed.
        return (gameState == GameState.PauseMainMenu
		||   gameState == GameState.PauseSettingsMenu
		||	 gameState == GameState.PauseMinigameSettingsMenu
		||	 gameState == GameState.PauseConfirmResetLevel
		||   gameState == GameState.PauseHudPaletteConfirmResetLevel
		||	 gameState == GameState.PauseConfirmBackToMainMenu
		|| 	 gameState == GameState.MinigameFinish
		||	 gameState == GameState.ConfirmMinigameBackToMainMenu
		||	 gameState == GameState.ConfirmMinigameResetLevel
		||	 gameState == GameState.MinigamePause
		||	 gameState == GameState.ConfirmPauseMinigameBackToMainMenu
		||	 gameState == GameState.ConfirmPauseMinigameResetLevel
		||	 gameState == GameState.PauseQualityOptions
		);
	}
	
	public bool IsLoadingScreenActive()
	{
		return hudLoading.IsActive();
	}
	public GameState GetGameState()
	{
		return currentGameState;
	}
	/// <summary>
	/// Set in SetGameState before the old state ends, so End… methods can read where the change is
	/// going. EndSelectLevelMenuGameState uses this to keep or forget its remembered world.
	/// </summary>
	public GameState GetNextGameState()
	{
		return nextGameState;
	}
	
	//Make it easier to for state changes by always making some states unpause the game and others pause it
	public void SetGameStateBeforePause()
	{
		// Returns to the state saved when the game last entered a pause state from outside one. It
		// goes through SetGameState, so the unpause happens there.
		SetGameState(gameStateBeforePause);
	}
	
	//Just in case needed..
	public GameState GetGameStateBeforePause()
	{
		return gameStateBeforePause;
	}
	
	/// <summary>
	/// Returns true for every state not in this list, so states such as MainMenu, LoadingMenuMode
	/// or the level selectors count as menu mode. The list holds play, cut scenes, the loading
	/// states for play and cut scenes, and the listed pause, quality and minigame states.
	/// </summary>
	public bool IsMenuMode(GameState state)
	{
		//All gamestates that are static are menu-mode.
		//This means, no gameLogic or  game interation etc. needed.
        return(state != GameState.CutSceneStoryTelling
		&&	   state != GameState.LoadingCutSceneStoryTelling
		&&	   state != GameState.LoadingPlayMode
		&&     state != GameState.PauseMainMenu 
		&&	   state != GameState.PauseSettingsMenu 
		&&	   state != GameState.PauseConfirmResetLevel
		&&	   state != GameState.PauseConfirmBackToMainMenu
		&&	   state != GameState.Minigame
		&&	   state != GameState.Playing
		&&	   state != GameState.MinigameFinish
		&&	   state != GameState.ConfirmMinigameBackToMainMenu
		&&	   state != GameState.ConfirmMinigameResetLevel
		&&	   state != GameState.MinigamePause
		&&	   state != GameState.ConfirmPauseMinigameBackToMainMenu
		&&	   state != GameState.ConfirmPauseMinigameResetLevel 
		&& 	   state != GameState.PauseQualityOptions
		);
	}

	/// <summary>
	/// Requests for the current state are ignored; use ReloadState to rebuild it. The steps run in
	/// order: renderer toggles, pause handling, recording nextGameState, ending the old state, then
	/// starting either the new state or a void transition. currentGameState still holds the old
	/// state while EndGameState and the void checks run, and it changes only after the start call.
	/// </summary>
	public void SetGameState(GameState newGameState)
	{
		if(currentGameState != newGameState)
		{		
			//Hide quads
			if(quadMainMenu)
			{
				if(newGameState == GameState.SettingsMenu
				|| newGameState == GameState.KeyboardInputProfileName
				|| newGameState == GameState.KeyboardInputProfileNameFirstTime
				|| newGameState == GameState.SelectProfileMenu
				|| newGameState == GameState.DeleteProfileConfirmation
				|| newGameState == GameState.ConfirmNewGame
				|| newGameState == GameState.SelectLanguageFirstTime
				|| newGameState == GameState.SelectControlsFirstTime
				|| newGameState == GameState.QualityOptions
				)
				{
					quadMainMenu.renderer.enabled = true;
				}
				else
				{
					quadMainMenu.renderer.enabled = false;
				}
				
				if(newGameState == GameState.MainMenu)
				{
					costatsL.renderer.enabled = true;
					costatsR.renderer.enabled = true;
				}
				else
				{
					costatsL.renderer.enabled = false;
					costatsR.renderer.enabled = false;
				}
			}
			
			
			//Pause game if needed to, if not needed, but paused, unpause
			if(IsPauseGameState(newGameState) && gameWorldManager.IsPaused() == false)	
			{
				// gameStateBeforePause is written only when the game was not already paused, so
				// moving between pause states keeps the first one. For example, Playing to
				// PauseMainMenu pauses and stores Playing, PauseMainMenu to PauseSettingsMenu
				// changes nothing here, and PauseMainMenu back to Playing unpauses.
				gameWorldManager.Pause();
				gameStateBeforePause = currentGameState;
			}
			if(IsPauseGameState(newGameState) == false && gameWorldManager.IsPaused() == true)
			   gameWorldManager.Unpause();
			
			// Written before EndGameState so the ending state can see its destination. During a
			// void transition it holds the final target, and the nested SetGameState from
			// UpdateVoidTransition writes the same value again.
			nextGameState = newGameState;
			
			// Ending comes first, so the old state's HUD is removed before the new state's HUD is
			// added. Elements shared by both, such as MainMenu-Background, are removed and then
			// added back.
			EndGameState(currentGameState, newGameState, true);
			
			//If I need to do a transition, instead of the state I requested, the first one will be the void transition
			if(StateNeedsInsideVoidTransition(currentGameState, newGameState) == true)
			{
				// Starting the void state adds nothing. UpdateVoidTransition may then enter the
				// target at once, calling SetGameState again while currentGameState is
				// VoidTransitionInside.
				StartGameState(currentGameState,GameState.VoidTransitionInside,true);
				stateAfterVoidTransition = newGameState;
				currentGameState = GameState.VoidTransitionInside;
				UpdateVoidTransition();
			}
			//Void transition that goes to the outside
			else if(StateNeedsOutsideVoidTransition(currentGameState, newGameState) == true)
			{
				// Same flow as the inside case. Ending VoidTransitionOutside also removes
				// MainMenu-Background before the target state starts.
				StartGameState(currentGameState,GameState.VoidTransitionOutside,true);
				stateAfterVoidTransition = newGameState;
				currentGameState = GameState.VoidTransitionOutside;
				UpdateVoidTransition();
			}			
			//If not, just go to the new state
			else
			{
				StartGameState(currentGameState,newGameState,true);
				currentGameState = newGameState;
			}
			
		}
	
	}
		
	/// <summary>
	/// Lists the moves that go through VoidTransitionInside. Every listed pair starts on MainMenu
	/// and leads to a sub-menu. Pairs that are not listed, such as MainMenu to
	/// SelectLevelMenuWorld01, go straight to their target.
	/// </summary>
	private bool StateNeedsInsideVoidTransition(GameState oldGameState, GameState newState)
	{
		return (oldGameState == GameState.MainMenu && newState == GameState.ExtrasMenu
				|| oldGameState == GameState.MainMenu && newState == GameState.SettingsMenu
				|| oldGameState == GameState.MainMenu && newState == GameState.SelectProfileMenu
				|| oldGameState == GameState.MainMenu && newState == GameState.KeyboardInputProfileNameFirstTime
				|| oldGameState == GameState.MainMenu && newState == GameState.ConfirmNewGame
				|| oldGameState == GameState.MainMenu && newState == GameState.SelectControlsFirstTime
				); //Add here all states that need void transition
	}
	
	/// <summary>
	/// The reverse direction: the listed moves from sub-menus to MainMenu go through
	/// VoidTransitionOutside. Every listed pair ends on MainMenu.
	/// </summary>
	private bool StateNeedsOutsideVoidTransition(GameState oldGameState, GameState newState)
	{
		return (oldGameState == GameState.SettingsMenu && newState == GameState.MainMenu
				|| oldGameState == GameState.ExtrasMenu	&& newState == GameState.MainMenu
				|| oldGameState == GameState.SelectProfileMenu && newState == GameState.MainMenu
				|| oldGameState == GameState.KeyboardInputProfileName && newState == GameState.MainMenu
				|| oldGameState == GameState.KeyboardInputProfileNameFirstTime && newState == GameState.MainMenu
				|| oldGameState == GameState.SelectLanguageFirstTime && newState == GameState.MainMenu
				|| oldGameState == GameState.ConfirmNewGame && newState == GameState.MainMenu
				); //Add here all states that need void transition
	}
	

	/// <summary>
	/// Rebuilds the current state's HUD by ending and starting it with aChangeHudElement false.
	/// Focus is left alone, the language buttons stay in place, and SetGameState's quad, pause and
	/// nextGameState handling is skipped. Start methods that set focus without checking the flag,
	/// such as the level selectors, still move focus.
	/// </summary>
	public void ReloadState()
	{
		EndGameState(currentGameState, currentGameState, false);
		StartGameState(currentGameState,currentGameState,false);
	}
	
	//Initialize objects that configure the level
	public void InitializeLevel()
	{
		// Looks up the void background controller and the main-menu scene objects by name. In a
		// scene without them these fields become null, and SetGameState then skips its renderer
		// toggles.
		mainMenuVoidController =  FindObjectOfType(typeof(VD_HudMenuBackgroundControllerMainMenu)) as VD_HudMenuBackgroundControllerMainMenu;
		quadMainMenu = GameObject.Find ("BlackQuadMainMenu");
		costatsL = GameObject.Find ("CostatsA");
		costatsR = GameObject.Find ("CostatsB");
	}
	
	//Each function is in charge of putting a menu on place and preparing everything in the scene for it

	private void StartGameState(GameState oldGameState, GameState newState, bool aChangeHudElement)
	{	
		// aChangeHudElement is true when called from SetGameState and false when called from
		// ReloadState. Each handler decides what the flag skips, which is mostly setting focus.
		// The five level selectors share one method keyed by world numbers 100 to 500, and the
		// confirmation screens play the alert sound before they are built.
		switch(newState)
		{
		// The loading states hand over to the game world. Play mode and cut scenes both pass
		// currentLevelNumber and differ only in the flag given, while menu mode has its own call.
		case GameState.LoadingPlayMode:
			gameWorldManager.InitializeLevel(currentLevelNumber, false);
			break;
		case GameState.LoadingCutSceneStoryTelling:
			gameWorldManager.InitializeLevel(currentLevelNumber, true);
			break;
		case GameState.LoadingMenuMode:
			gameWorldManager.InitializeMenuMode();
			break;
		case GameState.SettingsMenu:
			StartSettingsMenuGameState(aChangeHudElement);
			break;			
		case GameState.PauseSettingsMenu:
			StartPauseSettingsMenuGameState(aChangeHudElement);
			break;
		case GameState.PauseMinigameSettingsMenu:
			StartPauseMinigameSettingsMenu(aChangeHudElement);
			break;
		case GameState.SelectProfileMenu:
			StartSelectProfileMenuGameState(aChangeHudElement);
			break;
		case GameState.DeleteProfileConfirmation:
			PlayAlertSound();
			StartDeleteProfileConfirmationGameState(aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld01:
			StartSelectLevelMenuGameState(100, oldGameState, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld02:
			StartSelectLevelMenuGameState(200, oldGameState, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld03:
			StartSelectLevelMenuGameState(300, oldGameState, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld04:
			StartSelectLevelMenuGameState(400, oldGameState, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld05:
			StartSelectLevelMenuGameState(500, oldGameState, aChangeHudElement);
			break;
		case GameState.MainMenu:
			StartMainMenuGameState(aChangeHudElement);
			break;
		case GameState.Playing:
			StartPlayingGameState(aChangeHudElement);
			break;
		case GameState.PauseMainMenu:
			StartPauseGameState(aChangeHudElement);
			break;
		case GameState.EndDemoScreen:
			StartEndDemoScreenGameState(aChangeHudElement);
			break;
		case GameState.Quit:
			StartQuitState(aChangeHudElement);
			break;
		case GameState.KeyboardInputProfileName:
			StartKeyboardInputProfileNameState(aChangeHudElement);
			break;
		case GameState.KeyboardInputProfileNameFirstTime:
			StartKeyboardInputProfileNameState(aChangeHudElement);
			break;
		case GameState.SelectControlsFirstTime:
			StartSelectControlsFirstTimeState(aChangeHudElement);
			break;
		case GameState.SelectLanguageFirstTime:
			StartSelectLanguageFirstTimeState(aChangeHudElement);
			break;
		case GameState.PauseHudPaletteConfirmResetLevel:
			StartPauseHudPaletteConfirmResetLevelState(aChangeHudElement);
			break;
		case GameState.CutSceneStoryTelling:
			StartCutSceneStoryTellingState(aChangeHudElement);
			break;
		case GameState.ExtrasMenu:
			StartExtrasMenuState(aChangeHudElement);
			break;
		case GameState.PauseConfirmBackToMainMenu:
			PlayAlertSound();
			StartPauseConfirmBackToMainMenuState(aChangeHudElement);
			break;
		case GameState.PauseConfirmResetLevel:
			PlayAlertSound();
			StartPauseConfirmResetLevelState(aChangeHudElement);
			break;
		case GameState.PurchaseFullMenu:
			StartPurchaseFullMenuState(aChangeHudElement);
			break;
		case GameState.PurchaseWaiting:
			StartPurchaseWaitingMenuState(aChangeHudElement);
			break;
		case GameState.AddsScreen:
			StartAddsScreenMenuState(aChangeHudElement);
			break;
		case GameState.LoadingNextLevel:
			StartLoadingNextLevelMenuState(aChangeHudElement);
			break;
		case GameState.VoidTransitionInside:
			StartVoidTransitionInsideMenuState(aChangeHudElement);
			break;
		case GameState.VoidTransitionOutside:
			StartVoidTransitionOutsideMenuState(aChangeHudElement);
			break;
		//Mini game
		case GameState.Minigame:
			StartMinigameState(aChangeHudElement);
			break;
		case GameState.MinigameFinish:
			StartMinigameFinishState(aChangeHudElement);
			break;
		case GameState.ConfirmMinigameBackToMainMenu:
			StartConfirmMinigameBackToMainMenuState(aChangeHudElement);
			break;
		case GameState.ConfirmNewGame:
			PlayAlertSound();
			StartConfirmNewGameMenuState(aChangeHudElement);
			break;
		case GameState.ConfirmMinigameResetLevel:
			StartConfirmMinigameResetLevel(aChangeHudElement);
			break;
		case GameState.MinigamePause:
			StartMinigamePause(aChangeHudElement);
			break;
		case GameState.ConfirmPauseMinigameBackToMainMenu:
			StartConfirmPauseMinigameBackToMainMenu(aChangeHudElement);
			break;
		case GameState.ConfirmPauseMinigameResetLevel:
			StartConfirmPauseMinigameResetLevel(aChangeHudElement);
			break;
		case GameState.ArtGallery:
			StartArtGalleryMenuState(aChangeHudElement);
			break;
		case GameState.QualityOptions:
			StartQualityOptions(aChangeHudElement);
			break;
		case GameState.PauseQualityOptions:
			StartPauseQualityOptions(aChangeHudElement);
			break;
		default:
			break;
		}
	}
	//Each function is in charge of clearing hud and scene on leaving a menu for the next one

	private void EndGameState(GameState oldGameState, GameState newState, bool aChangeHudElement)
	{
		//Erase all focuses
		if(aChangeHudElement == true)
		{			
			// When the flag is true, focus is cleared for every old state before that state's own
			// handler runs.
			hudManager.SetFocus(string.Empty);
		}
		
		//Clear anything we left to clear
		switch(oldGameState)
		{
		// Each of the three loading states calls ForceShow, then Hide, then SkipFrames(2) on the
		// loading screen when it is left.
		case GameState.LoadingPlayMode:
			hudLoading.ForceShow();
			hudLoading.Hide();
			hudLoading.SkipFrames(2);
			break;
		case GameState.LoadingMenuMode:
			hudLoading.ForceShow();
			hudLoading.Hide();
			hudLoading.SkipFrames(2);
			break;
		case GameState.LoadingCutSceneStoryTelling:
			hudLoading.ForceShow();
			hudLoading.Hide();
			hudLoading.SkipFrames(2);
			break;
		case GameState.SettingsMenu:
			EndSettingsMenuGameState(aChangeHudElement);
			break;
		case GameState.SelectProfileMenu:
			EndSelectProfileMenuGameState(aChangeHudElement);
			break;
		case GameState.DeleteProfileConfirmation:
			EndDeleteProfileConfirmationGameState(aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld01:
			EndSelectLevelMenuGameState(100, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld02:
			EndSelectLevelMenuGameState(200, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld03:
			EndSelectLevelMenuGameState(300, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld04:
			EndSelectLevelMenuGameState(400, aChangeHudElement);
			break;
		case GameState.SelectLevelMenuWorld05:
			EndSelectLevelMenuGameState(500, aChangeHudElement);
			break;
		case GameState.MainMenu:
			EndMainMenuGameState(aChangeHudElement);
			break;
		case GameState.Playing:
			EndPlayingGameState(newState,aChangeHudElement);
			break;
		case GameState.PauseMainMenu:
			EndPauseGameState(aChangeHudElement);
			break;	
		case GameState.EndDemoScreen:
			EndEndDemoScreenGameState(aChangeHudElement);
			break;	
		case GameState.PauseSettingsMenu:
			EndPauseSettingsMenuGameState(aChangeHudElement);
			break;
		case GameState.PauseMinigameSettingsMenu:
			EndPauseMinigameSettingsGameState(aChangeHudElement);
			break;
		case GameState.Quit:
			EndQuitState(aChangeHudElement);
			break;
		case GameState.KeyboardInputProfileName:
			EndKeyboardInputProfileNameState(aChangeHudElement);
			break;
		case GameState.KeyboardInputProfileNameFirstTime:
			EndKeyboardInputProfileNameState(aChangeHudElement);
			// Leaving first-time name entry with text creates the profile in currentProfileSlot
			// and records StartedGame, whichever state comes next. Pressing ESC to MainMenu after
			// typing a name therefore also creates the profile. Empty input creates nothing.
			if(keyboardInput.GetInput().CompareTo(string.Empty) != 0)
			{
				profileManager.CreateProfile(keyboardInput.GetInput(), currentProfileSlot);
				gameWorldManager.SetGameEventHappened(GameEvent.StartedGame);
			}
			break;
		case GameState.SelectControlsFirstTime:
			EndSelectControlsFirstTimeState(aChangeHudElement);
			break;
		case GameState.SelectLanguageFirstTime:
			EndSelectLanguageFirstTimeState(aChangeHudElement);
			break;
		case GameState.PauseHudPaletteConfirmResetLevel:
			EndPauseHudPaletteConfirmResetLevelState(aChangeHudElement);
			break;
		case GameState.CutSceneStoryTelling:
			EndCutSceneStoryTellingState(aChangeHudElement);
			break;
		case GameState.ExtrasMenu:
			EndExtrasMenuState(aChangeHudElement);
			break;
		case GameState.PauseConfirmBackToMainMenu:
			EndPauseConfirmBackToMainMenuState(newState,aChangeHudElement);
			break;
		case GameState.PauseConfirmResetLevel:
			EndPauseConfirmResetLevelState(aChangeHudElement);
			break;
		case GameState.PurchaseFullMenu:
			EndPurchaseFullMenuState(aChangeHudElement);
			break;
		case GameState.PurchaseWaiting:
			EndPurchaseWaitingMenuState(aChangeHudElement);
			break;
		case GameState.AddsScreen:
			EndAddsScreenMenuState(aChangeHudElement);
			break;
		case GameState.LoadingNextLevel:
			EndLoadingNextLevelMenuState(aChangeHudElement);
			break;
		case GameState.VoidTransitionInside:
			EndVoidTransitionInsideMenuState(aChangeHudElement);
			break;
		case GameState.VoidTransitionOutside:
			EndVoidTransitionOutsideMenuState(aChangeHudElement);
			break;
		//Mini game
		case GameState.Minigame:
			EndMinigameState(aChangeHudElement);
			break;
		case GameState.MinigameFinish:
			EndMinigameFinishState(aChangeHudElement);
			break;
		case GameState.ConfirmMinigameBackToMainMenu:
			EndConfirmMinigameBackToMainMenuState(aChangeHudElement);
			break;
		case GameState.ConfirmNewGame:
			EndConfirmNewGameMenuState(aChangeHudElement);
			break;
		case GameState.ConfirmMinigameResetLevel:
			EndConfirmMinigameResetLevel(aChangeHudElement);
			break;
		case GameState.MinigamePause:
			EndMinigamePause(aChangeHudElement);
			break;
		case GameState.ConfirmPauseMinigameBackToMainMenu:
			EndConfirmPauseMinigameBackToMainMenu(aChangeHudElement);
			break;
		case GameState.ConfirmPauseMinigameResetLevel:
			EndConfirmPauseMinigameResetLevel(aChangeHudElement);
			break;
		case GameState.ArtGallery:
			EndArtGalleryMenuState(aChangeHudElement);
			break;
		case GameState.QualityOptions:
			EndQualityOptions(aChangeHudElement);
			break;
		case GameState.PauseQualityOptions:
			EndPauseQualityOptions(aChangeHudElement);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Builds the quality screen over the main-menu background, with focus on AutoQuality. The
	/// pause variant below differs only in its back button and background.
	/// </summary>
	private void StartQualityOptions(bool aChangeHudElement)
	{
		hudManager.AddHudElement("QualitySettingsBackToSettings");
		hudManager.AddHudElement("MainMenu-Background");
		
		AddQualityOptionsElements(aChangeHudElement);
		
		if(aChangeHudElement) {
			hudManager.SetFocus("AutoQuality");
		}
	}
	
	/// <summary>
	/// Removes the screen and then saves both the game and the profile meta data, so leaving by any
	/// route stores the chosen options.
	/// </summary>
	private void EndQualityOptions(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("QualitySettingsBackToSettings");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		RemoveQualityOptionsElements(aChangeHudElement);
		
		profileManager.SaveGame();
		profileManager.SaveMetaProfileData();
	}
	
	/// <summary>
	/// Pause counterpart of StartQualityOptions. Because PauseQualityOptions is a pause state, the
	/// game world stays paused while this screen shows over HudPauseBackground.
	/// </summary>
	private void StartPauseQualityOptions(bool aChangeHudElement)
	{
		hudManager.AddHudElement("PauseQualityOptionsBackToPauseSettings");
		hudManager.AddHudElement("HudPauseBackground");
		
		AddQualityOptionsElements(aChangeHudElement);
		
		if(aChangeHudElement) {
			hudManager.SetFocus("AutoQuality");
		}
	}
	
	/// <summary>
	/// Same removal and saving as EndQualityOptions, but with the pause back button and background.
	/// </summary>
	private void EndPauseQualityOptions(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("PauseQualityOptionsBackToPauseSettings");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		RemoveQualityOptionsElements(aChangeHudElement);
		
		profileManager.SaveGame();
		profileManager.SaveMetaProfileData();
	}
	
	/// <summary>
	/// Confirmation shown over the minigame pause background, with focus starting on Yes. The End
	/// partner below removes the same five names.
	/// </summary>
	private void StartConfirmPauseMinigameBackToMainMenu(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmPauseMinigameBackToMainMenuIcon");
		hudManager.AddHudElement("ConfirmPauseMinigameBackToMainMenuLabel");
		hudManager.AddHudElement("ConfirmPauseMinigameBackToMainMenuNo");
		hudManager.AddHudElement("ConfirmPauseMinigameBackToMainMenuYes");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus("ConfirmPauseMinigameBackToMainMenuYes");
		}
	}
	
	private void EndConfirmPauseMinigameBackToMainMenu(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmPauseMinigameBackToMainMenuIcon");
		hudManager.RemoveHudElement("ConfirmPauseMinigameBackToMainMenuLabel");
		hudManager.RemoveHudElement("ConfirmPauseMinigameBackToMainMenuNo");
		hudManager.RemoveHudElement("ConfirmPauseMinigameBackToMainMenuYes");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// Same layout as the back-to-main-menu confirmation, used for resetting the minigame from its
	/// pause menu. ESC from here returns to MinigamePause.
	/// </summary>
	private void StartConfirmPauseMinigameResetLevel(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmPauseMinigameResetLevelIcon");
		hudManager.AddHudElement("ConfirmPauseMinigameResetLevelLabel");
		hudManager.AddHudElement("ConfirmPauseMinigameResetLevelNo");
		hudManager.AddHudElement("ConfirmPauseMinigameResetLevelYes");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus("ConfirmPauseMinigameResetLevelYes");
		}
	}
	
	private void EndConfirmPauseMinigameResetLevel(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmPauseMinigameResetLevelIcon");
		hudManager.RemoveHudElement("ConfirmPauseMinigameResetLevelLabel");
		hudManager.RemoveHudElement("ConfirmPauseMinigameResetLevelNo");
		hudManager.RemoveHudElement("ConfirmPauseMinigameResetLevelYes");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// Pause menu for minigames, with focus on resume. ESC from MinigamePause goes back to
	/// Minigame, which unpauses the world because Minigame is not a pause state.
	/// </summary>
	private void StartMinigamePause(bool aChangeHudElement)
	{
		hudManager.AddHudElement("HudPauseMinigameBackToMainMenu");
		hudManager.AddHudElement("HudPauseMinigameResetLevel");
		hudManager.AddHudElement("HudPauseMinigameResumeGame");
		hudManager.AddHudElement("HudPauseMinigameSettingsMenu");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus("HudPauseMinigameResumeGame");
		}
	}
	
	private void EndMinigamePause(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("HudPauseMinigameBackToMainMenu");
		hudManager.RemoveHudElement("HudPauseMinigameResetLevel");
		hudManager.RemoveHudElement("HudPauseMinigameResumeGame");
		hudManager.RemoveHudElement("HudPauseMinigameSettingsMenu");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Entering Minigame adds no HUD here. Ending it only clears focus and navigation when the flag
	/// is set.
	/// </summary>
	private void StartMinigameState(bool aChangeHudElement)	{		
	}
		
	private void EndMinigameState(bool aChangeHudElement)
	{
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}	
	}
	
	/// <summary>
	/// Loads the ArtGallery text pack, then adds the gallery HUD and all nine pages. ImageLow is
	/// fetched rather than added, so it must already be registered with the HUD manager for Init to
	/// run.
	/// </summary>
	private void StartArtGalleryMenuState(bool aChangeHudElement)
	{
		textManager.LoadTextPack("ArtGallery");
		hudManager.AddHudElement("ExtrasBackToMainMenu");
		hudManager.AddHudElement("MainMenu-Background");
		
		//Background
		hudManager.AddHudElement("ArtGalleryBackground");
		
		//Label
		hudManager.AddHudElement("ExtrasLabel");
		
		//Buttons
		hudManager.AddHudElement("NextPageButton");
		
		//Detect current resolution
		hudManager.GetHudElement("ImageLow").GetComponent<VD_HudButtonArtGalleryLowResolution>().Init();
		
		//Pages
		hudManager.AddHudElement("Page0");
		hudManager.AddHudElement("Page1");
		hudManager.AddHudElement("Page2");
		hudManager.AddHudElement("Page3");
		hudManager.AddHudElement("Page4");
		hudManager.AddHudElement("Page5");
		hudManager.AddHudElement("Page6");
		hudManager.AddHudElement("Page7");
		hudManager.AddHudElement("Page8");
	}
	
	/// <summary>
	/// Unloads the text pack and removes the gallery HUD, including PreviousPageButton, which Start
	/// does not add. It then asks the low-resolution gallery button found in the scene to remove
	/// its own HUD elements.
	/// </summary>
	private void EndArtGalleryMenuState(bool aChangeHudElement)
	{
		textManager.UnLoadTextPack("ArtGallery");
		hudManager.RemoveHudElement("MainMenu-Background");
		hudManager.RemoveHudElement("ArtGalleryBackground");
		
		hudManager.RemoveHudElement("ExtrasLabel");
		hudManager.RemoveHudElement("NextPageButton");
		hudManager.RemoveHudElement("PreviousPageButton");
		hudManager.RemoveHudElement("ExtrasBackToMainMenu");
		
		VD_HudButtonArtGalleryLowResolution artGallery = FindObjectOfType(typeof(VD_HudButtonArtGalleryLowResolution)) as VD_HudButtonArtGalleryLowResolution;
		artGallery.RemoveAllHudElements();
		
		hudManager.RemoveHudElement("Page0");
		hudManager.RemoveHudElement("Page1");
		hudManager.RemoveHudElement("Page2");
		hudManager.RemoveHudElement("Page3");
		hudManager.RemoveHudElement("Page4");
		hudManager.RemoveHudElement("Page5");
		hudManager.RemoveHudElement("Page6");
		hudManager.RemoveHudElement("Page7");
		hudManager.RemoveHudElement("Page8");
	}
		
	/// <summary>
	/// Builds the results screen with focus on ResetLevel. If a minigame controller was found, it
	/// then shows the trophy and spawns the finish.
	/// </summary>
	private void StartMinigameFinishState(bool aChangeHudElement)	{
		hudManager.AddHudElement("BackgroundFinish");
		hudManager.AddHudElement("BackToMainMenu");
		hudManager.AddHudElement("ResetLevel");
		hudManager.AddHudElement("GameOverLabel");
		hudManager.AddHudElement("FinalScore");
		hudManager.AddHudElement("ScoreLabel");
		hudManager.AddHudElement("BackgroundEndMinigame");
		hudManager.AddHudElement("FlagBack");
		hudManager.AddHudElement("FlagTop");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ResetLevel");
		}
		
		if(mMinigameController)
		{
			mMinigameController.ShowTrophy();
			mMinigameController.SpawnFinish();
		}
		
	}
		
	/// <summary>
	/// Also removes NewRecordLabel and TryMoreLabel, which Start does not add, and hides the trophy
	/// when a controller is set.
	/// </summary>
	private void EndMinigameFinishState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("BackgroundFinish");
		hudManager.RemoveHudElement("BackToMainMenu");
		hudManager.RemoveHudElement("ResetLevel");
		hudManager.RemoveHudElement("GameOverLabel");
		hudManager.RemoveHudElement("FinalScore");
		hudManager.RemoveHudElement("NewRecordLabel");
		hudManager.RemoveHudElement("TryMoreLabel");
		hudManager.RemoveHudElement("ScoreLabel");
		hudManager.RemoveHudElement("BackgroundEndMinigame");
		hudManager.RemoveHudElement("FlagBack");
		hudManager.RemoveHudElement("FlagTop");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
		
		if(mMinigameController)
		{
			mMinigameController.HideTrophy();
		}
		
	}
	
	private void StartVoidTransitionInsideMenuState(bool aChangeHudElement)
	{
		//Do nothing. mainMenuVoidController will control everything 
	}
	
	private void EndVoidTransitionInsideMenuState(bool aChangeHudElement)
	{
		//Do nothing. mainMenuVoidController will control everything 
	}
	
	private void StartVoidTransitionOutsideMenuState(bool aChangeHudElement)
	{
		//Do nothing. mainMenuVoidController will control everything 
	}
	
	private void EndVoidTransitionOutsideMenuState(bool aChangeHudElement)
	{
		//Void transition ends, so this allows us to make main menu transparent
		hudManager.RemoveHudElement("MainMenu-Background");
	}

	private void StartLoadingNextLevelMenuState(bool aChangeHudElement)
	{
	}
	
	private void EndLoadingNextLevelMenuState(bool aChangeHudElement)
	{
	}
	
	/// <summary>
	/// Turns god mode off unless the game world is in debugging. The terrain painter is added only
	/// when at least one colour event has happened and palettes are allowed. The world is then
	/// unpaused. Returning from a pause menu runs this again and re-adds the painter that was
	/// removed when Playing ended.
	/// </summary>
	private void StartPlayingGameState(bool aChangeHudElement)
	{
		if(gameWorldManager.debugging == false)
		{
			gameWorldManager.SetGodMode(false);
		}
		//Activate painter toggle only when we have any color
		if(		gameWorldManager.EventHappened(GameEvent.GetBlueColor)
			||	gameWorldManager.EventHappened(GameEvent.GetEraserColor)
			||	gameWorldManager.EventHappened(GameEvent.GetBrownColor)
			||	gameWorldManager.EventHappened(GameEvent.GetGreenColor)
			||	gameWorldManager.EventHappened(GameEvent.GetRedColor)
			||	gameWorldManager.EventHappened(GameEvent.GetYellowColor))
		{
			if(GetDoNotAddPalette() == false)
			{
				hudManager.AddHudElement("HudTerrainPainter");
			}
		}
		
		gameWorldManager.Unpause();
		
	}
	
	/// <summary>
	/// The painter is removed on every exit from Playing, but FX sounds are stopped only when the
	/// next state is not a pause state.
	/// </summary>
	private void EndPlayingGameState(GameState newState,bool aChangeHudElement)
	{
		RemoveAllPlayingHudStuff();
		if(IsPauseGameState(newState) == false)
			audioManager.StopAllFxSounds();
	}
	
	private void RemoveAllPlayingHudStuff()
	{
		//Painter shouldn't be visible during menu modes, that's why we remove it when ending game state
		hudManager.RemoveHudElement("HudTerrainPainter");
	}
		
	/// <summary>
	/// Resets the first-time timer, then does one-off profile work before building the menu. The
	/// internet language is switched on the first time the game is cleared in challenge mode with
	/// that language unlocked. The AutoActivateInternetLanguageDone event then stops it from
	/// happening again.
	/// </summary>
	private void StartMainMenuGameState(bool aChangeHudElement)
	{
		elapsedTimeSinceMainMenuStart = 0f;

		//If it is the first time completing the game, auto active internet languages
		//This is the only time (with sound) that we change profile setting without
		//the player modifying it
		if(	gameWorldManager.EventHappened(GameEvent.GameClearedInChallengeMode) == true
		   && textManager.HasUnlockedInternetLanguage() == true
		   && gameWorldManager.EventHappened(GameEvent.AutoActivateInternetLanguageDone) == false)
		{
			textManager.SetSelectedLanguage(Language.Internet);
			gameWorldManager.SetGameEventHappened(GameEvent.AutoActivateInternetLanguageDone);
		}
		
		//Unload all profiles that are not the selected one, this is due to platform limitations.
		profileManager.UnloadAllProfilesExceptSelected();
		
		//If player has played sufficient games, show for once a rate application form
		CheckPromptRateApplication();
		
		hudManager.AddHudElement("MainMenu-Background");
		hudManager.AddHudElement("PlayGameButton");
		hudManager.AddHudElement("ContinueGameButton");
		hudManager.AddHudElement("SettingsButton");
		hudManager.AddHudElement("SoundCheckbox");
		hudManager.AddHudElement("FullVersionButton");
		hudManager.AddHudElement("SteamGreenlightButton");
		hudManager.AddHudElement("ShareButton");
		hudManager.AddHudElement("QuitGameButton");
		hudManager.AddHudElement("ExtrasButton");
		hudManager.AddHudElement("ArtgalleryButton");
		
		// For a profile that has not started a game, Play's down link goes straight to Settings
		// and Settings' up link goes back to Play, passing over ContinueGameButton.
		if(gameWorldManager.HasNotStartedGame())
		{
			hudManager.GetHudElement("PlayGameButton").mDownHudElement = hudManager.GetHudElement("SettingsButton");
			hudManager.GetHudElement("SettingsButton").mUpHudElement = hudManager.GetHudElement("PlayGameButton");
		}
		
		hudManager.AddHudElement("NihilumbraTitle");
		
		//Retain buttons on the left but hide, otherwise the system gets buggy in vertical scrolldown
		hudManager.GetHudElement("PlayGameButton").mLeftHudElement = null;
		hudManager.GetHudElement("SettingsButton").mLeftHudElement = null;

		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("PlayGameButton");		
		}
		
		// On the first-time start, the loading screen is forced up and control is disabled.
		// Update's MainMenu case hides the screen and enables control after the delay.
		if(sartingMenuForFirstTime)
		{
			hudLoading.ForceShow();
			inputManager.DisableControl();
		}
	}
	
	/// <summary>
	/// Clears the first-time flag so Update stops its delay if the menu is left early. It removes
	/// the main-menu names, including some that Start does not add. It also hides the
	/// VD_LogicBornMainMenu found in the scene, which must exist.
	/// </summary>
	private void EndMainMenuGameState(bool aChangeHudElement)
	{
		sartingMenuForFirstTime = false;
		hudManager.RemoveHudElement("MainMenu-Background");
		hudManager.RemoveHudElement("PlayGameButton");
		hudManager.RemoveHudElement("QuitGameButton");
		hudManager.RemoveHudElement("FullVersionVersionMenuButton");
		hudManager.RemoveHudElement("RateApplicationButton");
		hudManager.RemoveHudElement("FacebookButton");
		hudManager.RemoveHudElement("TwitterButton");
		hudManager.RemoveHudElement("ContinueGameButton");
		hudManager.RemoveHudElement("SettingsButton");
		hudManager.RemoveHudElement("ShareButton");
		hudManager.RemoveHudElement("NihilumbraTitle");
		hudManager.RemoveHudElement("SelectProfileButton");
		hudManager.RemoveHudElement("SoundCheckbox");
		hudManager.RemoveHudElement("FullVersionButton");
		hudManager.RemoveHudElement("SteamGreenlightButton");
		hudManager.RemoveHudElement("ArtgalleryButton");
		hudManager.RemoveHudElement("ExtrasButton");
		
		VD_LogicBornMainMenu logicBorn = FindObjectOfType(typeof(VD_LogicBornMainMenu)) as VD_LogicBornMainMenu;
        logicBorn.Hide();
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// The label is always added, but the eight language buttons are added only when the flag is
	/// true. RemoveLanguageSelector mirrors this, so a ReloadState keeps the buttons in place and
	/// rebuilds only the label.
	/// </summary>
	private void AddLanguageSelector(bool aChangeHudElement)
	{
		hudManager.AddHudElement("LanguagesLabel");
		if(aChangeHudElement == true)
		{
			hudManager.AddHudElement("LanguageButtonEnglish");
			hudManager.AddHudElement("LanguageButtonGerman");
			hudManager.AddHudElement("LanguageButtonFrench");
			hudManager.AddHudElement("LanguageButtonItalian");
			hudManager.AddHudElement("LanguageButtonSpanish");
			hudManager.AddHudElement("LanguageButtonCatalan");
			hudManager.AddHudElement("LanguageButtonRussian");
			hudManager.AddHudElement("LanguageButtonInternet");
		}
	}
		
	private void RemoveLanguageSelector(bool aChangeHudElement)
	{		
		hudManager.RemoveHudElement("LanguagesLabel");
		if(aChangeHudElement == true)
		{
			hudManager.RemoveHudElement("LanguageButtonEnglish");
			hudManager.RemoveHudElement("LanguageButtonGerman");
			hudManager.RemoveHudElement("LanguageButtonFrench");
			hudManager.RemoveHudElement("LanguageButtonItalian");
			hudManager.RemoveHudElement("LanguageButtonSpanish");
			hudManager.RemoveHudElement("LanguageButtonCatalan");
			hudManager.RemoveHudElement("LanguageButtonRussian");	
			hudManager.RemoveHudElement("LanguageButtonInternet");				
		}
	}
	
	
	/// <summary>
	/// Settings body shared by the main-menu, pause and minigame-pause settings screens. Each
	/// caller adds its own back button and background and sets focus itself.
	/// </summary>
	private void AddSettingsElements(bool aChangeHudElement)
	{
		AddLanguageSelector(aChangeHudElement);
		
		//Audio Settings
		hudManager.AddHudElement("AudioLabel");
		hudManager.AddHudElement("SettingsHudSlidingBarSFX");
		hudManager.AddHudElement("SettingsHudSlidingBarMusic");
		hudManager.AddHudElement("SettingsHudSlidingBarVoice");
		hudManager.AddHudElement("HudPauseButtonSoundCheckbox");
		// When old songs are unlocked, the two song buttons are added and linked. Each of the
		// three sliders leads right to OldSongs, and both song buttons lead up to the English
		// language button and down to the voice slider.
		if(profileManager.GetUnlockedOldSongs() == true)
		{
			hudManager.AddHudElement("NewSongs");
			hudManager.AddHudElement("OldSongs");
			hudManager.GetHudElement("OldSongs").mLeftHudElement = hudManager.GetHudElement("SettingsHudSlidingBarSFX");
			hudManager.GetHudElement("SettingsHudSlidingBarSFX").mRightHudElement = hudManager.GetHudElement("OldSongs");
			hudManager.GetHudElement("OldSongs").mLeftHudElement = hudManager.GetHudElement("SettingsHudSlidingBarMusic");
			hudManager.GetHudElement("SettingsHudSlidingBarMusic").mRightHudElement = hudManager.GetHudElement("OldSongs");
			hudManager.GetHudElement("OldSongs").mLeftHudElement = hudManager.GetHudElement("SettingsHudSlidingBarVoice");
			hudManager.GetHudElement("SettingsHudSlidingBarVoice").mRightHudElement = hudManager.GetHudElement("OldSongs");
			
			hudManager.GetHudElement("OldSongs").mUpHudElement = hudManager.GetHudElement("LanguageButtonEnglish");
			hudManager.GetHudElement("NewSongs").mUpHudElement = hudManager.GetHudElement("LanguageButtonEnglish");
			hudManager.GetHudElement("OldSongs").mDownHudElement = hudManager.GetHudElement("SettingsHudSlidingBarVoice");
			hudManager.GetHudElement("NewSongs").mDownHudElement = hudManager.GetHudElement("SettingsHudSlidingBarVoice");
		}
		
		//Controls and quality
		hudManager.AddHudElement("ControlsButtonAccelerometer");
		hudManager.AddHudElement("ControlsButtonTwoFingers");
		hudManager.AddHudElement("SettingsHudSlidingBarMouseSensibility");
		hudManager.AddHudElement("QualitySettingsButton");
	}
		
	/// <summary>
	/// Removes NewSongs and OldSongs whether or not they were added.
	/// </summary>
	private void RemoveSettingsElements(bool aChangeHudElement)
	{
		RemoveLanguageSelector(aChangeHudElement);
		
		
		//AudioSettings
		hudManager.RemoveHudElement("HudPauseButtonSoundCheckbox");
		hudManager.RemoveHudElement("AudioLabel");
		hudManager.RemoveHudElement("SettingsHudSlidingBarSFX");
		hudManager.RemoveHudElement("SettingsHudSlidingBarMusic");
		hudManager.RemoveHudElement("SettingsHudSlidingBarVoice");
		hudManager.RemoveHudElement("NewSongs");
		hudManager.RemoveHudElement("OldSongs");
		
		hudManager.RemoveHudElement("ControlsButtonAccelerometer");
		hudManager.RemoveHudElement("ControlsButtonTwoFingers");
		hudManager.RemoveHudElement("SettingsHudSlidingBarMouseSensibility");
		hudManager.RemoveHudElement("QualitySettingsButton");
	}
	
	/// <summary>
	/// Shared by both quality screens. RemoveQualityOptionsElements below removes the same nine
	/// names.
	/// </summary>
	private void AddQualityOptionsElements(bool aChangeHudElement)
	{
		//Video Settings
		hudManager.AddHudElement("QualitySettingsLabel");
		hudManager.AddHudElement("RenderToTexturePaintings");
		hudManager.AddHudElement("HDTextures");
		hudManager.AddHudElement("VSync");
		hudManager.AddHudElement("AutoQuality");
		
		// The label first: the apply button writes the browsed resolution on it only once it is on the HUD.
		hudManager.AddHudElement("DisplayLabel");
		hudManager.AddHudElement("ScreenResolutionLeft");
		hudManager.AddHudElement("ScreenResolutionRight");
		hudManager.AddHudElement("ApplyResolution");
	}
	
	/// <summary>
	/// Unlike most End steps, this resets navigation whether or not aChangeHudElement is set.
	/// </summary>
	private void RemoveQualityOptionsElements(bool aChangeHudElement)
	{
		//Video Settings
		hudManager.RemoveHudElement("QualitySettingsLabel");
		hudManager.RemoveHudElement("RenderToTexturePaintings");
		hudManager.RemoveHudElement("HDTextures");
		hudManager.RemoveHudElement("VSync");
		hudManager.RemoveHudElement("AutoQuality");
		hudManager.RemoveHudElement("DisplayLabel");
		hudManager.RemoveHudElement("ScreenResolutionLeft");
		hudManager.RemoveHudElement("ScreenResolutionRight");
		hudManager.RemoveHudElement("ApplyResolution");
		
		hudManager.InvalidateDeactivateNavigation();
	}
	
	/// <summary>
	/// After the shared elements are added, the voice slider and the sound checkbox both lead down
	/// to the back button, and the back button leads up to the checkbox. This sets the bottom of
	/// the vertical navigation.
	/// </summary>
	private void StartSettingsMenuGameState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("SettingsBackToMainMenu");
		hudManager.AddHudElement("MainMenu-Background");
		
		AddSettingsElements(aChangeHudElement);
	
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("LanguageButtonEnglish");		
		}
		
		//Up/Down
		hudManager.GetHudElement("SettingsHudSlidingBarVoice").mDownHudElement = hudManager.GetHudElement("SettingsBackToMainMenu");
		hudManager.GetHudElement("HudPauseButtonSoundCheckbox").mDownHudElement = hudManager.GetHudElement("SettingsBackToMainMenu");
		hudManager.GetHudElement("SettingsBackToMainMenu").mUpHudElement = hudManager.GetHudElement("HudPauseButtonSoundCheckbox");
	}
	
	/// <summary>
	/// Saves the game and the profile meta data before removing the screen, so a change made here
	/// is stored on any exit.
	/// </summary>
	private void EndSettingsMenuGameState(bool aChangeHudElement)
	{		
		profileManager.SaveGame();
		profileManager.SaveMetaProfileData();
		
		hudManager.RemoveHudElement("SettingsBackToMainMenu");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		RemoveSettingsElements(aChangeHudElement);
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Same as the main-menu settings screen, but over the pause background. The back button that
	/// returns to PauseMainMenu is linked at the bottom.
	/// </summary>
	private void StartPauseSettingsMenuGameState(bool aChangeHudElement)
	{		
		hudManager.AddHudElement("PauseSettingsBackToPauseMainMenu");
		hudManager.AddHudElement("HudPauseBackground");
		
		AddSettingsElements(aChangeHudElement);
	
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("LanguageButtonEnglish");		
		}
		
		//Up/Down
		hudManager.GetHudElement("SettingsHudSlidingBarVoice").mDownHudElement = hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
		hudManager.GetHudElement("HudPauseButtonSoundCheckbox").mDownHudElement = hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu");
		hudManager.GetHudElement("PauseSettingsBackToPauseMainMenu").mUpHudElement = hudManager.GetHudElement("HudPauseButtonSoundCheckbox");
	}
	
	/// <summary>
	/// Minigame pause variant. Unlike the other two settings screens, it sets no up or down links
	/// to its back button.
	/// </summary>
	private void StartPauseMinigameSettingsMenu(bool aChangeHudElement)
	{		
		hudManager.AddHudElement("SettingsBack");
		hudManager.AddHudElement("HudPauseBackground");
		
		AddSettingsElements(aChangeHudElement);
	
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("LanguageButtonEnglish");		
		}
	}
	
	/// <summary>
	/// Arms the first-time delay. It takes effect when MainMenu starts, where the loading screen is
	/// forced up and control is disabled.
	/// </summary>
	public void StartingMenuForFirstTime()
	{
		sartingMenuForFirstTime = true;
	}
	
	/// <summary>
	/// Both Force…Void methods only fetch the background controller when it is not yet set. This
	/// lets UpdateVoidTransition reach the controller even before InitializeLevel has run.
	/// </summary>
	public void ForceMainMenuOutSideVoid()
	{
		if(mainMenuVoidController == null)
		{
			mainMenuVoidController = FindObjectOfType(typeof(VD_HudMenuBackgroundControllerMainMenu)) as VD_HudMenuBackgroundControllerMainMenu;
		}
	}
	
	public void ForceMainMenuInsideVoid()
	{
		if(mainMenuVoidController == null)
		{
			mainMenuVoidController = FindObjectOfType(typeof(VD_HudMenuBackgroundControllerMainMenu)) as VD_HudMenuBackgroundControllerMainMenu;
		}
	}
	
	/// <summary>
	/// Saves like EndSettingsMenuGameState, then removes the pause settings screen and its back
	/// button.
	/// </summary>
	private void EndPauseSettingsMenuGameState(bool aChangeHudElement)
	{		
		profileManager.SaveGame();
		profileManager.SaveMetaProfileData();
		
		hudManager.RemoveHudElement("PauseSettingsBackToPauseMainMenu");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		RemoveSettingsElements(aChangeHudElement);
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Same saving and removal for the minigame pause settings screen, whose back button is
	/// SettingsBack.
	/// </summary>
	private void EndPauseMinigameSettingsGameState(bool aChangeHudElement)
	{		
		profileManager.SaveGame();
		profileManager.SaveMetaProfileData();
		
		hudManager.RemoveHudElement("SettingsBack");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		RemoveSettingsElements(aChangeHudElement);
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// Shows all five minigame entries and locks the ones not yet unlocked. For a profile that is
	/// neither empty nor corrupted, it adds the arcade record display and chains vertical
	/// navigation through the unlocked minigames in order.
	/// </summary>
	private void StartExtrasMenuState(bool aChangeHudElement)
	{	
		//Extras HUD
		hudManager.AddHudElement("ExtrasLabel");
		hudManager.AddHudElement("ExtrasBackToMainMenu");
		hudManager.AddHudElement("Crawlaggar");
		hudManager.AddHudElement("Vaccumore");
		hudManager.AddHudElement("Shyphonith");
		hudManager.AddHudElement("Klimeth");
		hudManager.AddHudElement("Custodiss");
		hudManager.AddHudElement("MainMenu-Background");
		hudManager.AddHudElement("ArcadeBackground");
		
		// A locked minigame stays on the list but can't be started, by a click or by the keys.
		string[] minigames = { "Crawlaggar", "Vaccumore", "Shyphonith", "Klimeth", "Custodiss" };
		// Index i is cast straight to UnlockedMinigames, so this array's order must match the
		// first five values of that enum.
		for(int i = 0; i < minigames.Length; i++)
		{
			hudManager.GetHudElement(minigames[i]).SetCanControl(gameWorldManager.UnlockedMinigameHappened((UnlockedMinigames) i));
		}
		
		//Score goto menu
		if(profileManager.IsProfileEmpty(profileManager.GetSelectedProfileNumber()) == false && profileManager.IsProfileCorrupted(profileManager.GetSelectedProfileNumber()) == false)
		{
			// The down chain stops at the first locked minigame and ends on the back button. With
			// minigames 1 and 2 unlocked and 3 locked: Crawlaggar leads down to Vaccumore,
			// Vaccumore leads down to ExtrasBackToMainMenu, and the back button leads up to
			// Vaccumore.
			if(gameWorldManager.UnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame1))
			{
				hudManager.AddHudElement("ArcadeMachine");
				hudManager.AddHudElement("RecordBackground");
				hudManager.AddHudElement("RecordPoints");
				hudManager.AddHudElement("RecordLabel");
				
				if(gameWorldManager.UnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame2))
				{
					hudManager.GetHudElement("Crawlaggar").mDownHudElement = hudManager.GetHudElement("Vaccumore");
					hudManager.GetHudElement("Vaccumore").mUpHudElement = hudManager.GetHudElement("Crawlaggar");
					
					if(gameWorldManager.UnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame3))
					{
						hudManager.GetHudElement("Vaccumore").mDownHudElement = hudManager.GetHudElement("Shyphonith");
						hudManager.GetHudElement("Shyphonith").mUpHudElement = hudManager.GetHudElement("Vaccumore");

						if(gameWorldManager.UnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame4))
						{
							hudManager.GetHudElement("Shyphonith").mDownHudElement = hudManager.GetHudElement("Klimeth");
							hudManager.GetHudElement("Klimeth").mUpHudElement = hudManager.GetHudElement("Shyphonith");
						
							if(gameWorldManager.UnlockedMinigameHappened(UnlockedMinigames.HasUnlockedMinigame5))
							{
								hudManager.GetHudElement("Klimeth").mDownHudElement = hudManager.GetHudElement("Custodiss");
								hudManager.GetHudElement("Custodiss").mUpHudElement = hudManager.GetHudElement("Klimeth");
								hudManager.GetHudElement("Custodiss").mDownHudElement = hudManager.GetHudElement("ExtrasBackToMainMenu");
								hudManager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = hudManager.GetHudElement("Custodiss");
							}
							else {
								hudManager.GetHudElement("Klimeth").mDownHudElement = hudManager.GetHudElement("ExtrasBackToMainMenu");
								hudManager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = hudManager.GetHudElement("Klimeth");
							}
						}
						else {
							hudManager.GetHudElement("Shyphonith").mDownHudElement = hudManager.GetHudElement("ExtrasBackToMainMenu");
							hudManager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = hudManager.GetHudElement("Shyphonith");
						}
					}
					else {
						hudManager.GetHudElement("Vaccumore").mDownHudElement = hudManager.GetHudElement("ExtrasBackToMainMenu");
						hudManager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = hudManager.GetHudElement("Vaccumore");
					}
				}
				else {
					hudManager.GetHudElement("Crawlaggar").mDownHudElement = hudManager.GetHudElement("ExtrasBackToMainMenu");
					hudManager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = hudManager.GetHudElement("Crawlaggar");
				}
				
				
				
				// Focus starts on the first minigame only when minigame 1 is unlocked. Otherwise,
				// and for an empty or corrupted profile, focus goes to the back button.
				if(aChangeHudElement == true)
				{
					hudManager.SetFocus("Crawlaggar");		
				}
			}
			else
			{
				if(aChangeHudElement == true)
				{
					hudManager.SetFocus("ExtrasBackToMainMenu");		
				}
			}
		}
		else
		{				
			if(aChangeHudElement == true)
			{
				hudManager.SetFocus("ExtrasBackToMainMenu");		
			}
		}
	}
	
	/// <summary>
	/// Removes the arcade and record elements even when Start skipped them because the profile was
	/// empty or minigame 1 was locked.
	/// </summary>
	private void EndExtrasMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ExtrasLabel");
		hudManager.RemoveHudElement("ExtrasBackToMainMenu");
		hudManager.RemoveHudElement("Crawlaggar");
		hudManager.RemoveHudElement("Vaccumore");
		hudManager.RemoveHudElement("Shyphonith");
		hudManager.RemoveHudElement("Klimeth");
		hudManager.RemoveHudElement("Custodiss");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		hudManager.RemoveHudElement("ArcadeBackground");
		hudManager.RemoveHudElement("ArcadeMachine");
		hudManager.RemoveHudElement("RecordBackground");
		hudManager.RemoveHudElement("RecordPoints");
		hudManager.RemoveHudElement("RecordLabel");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
		
	/// <summary>
	/// Adds only a label and the background, and clears focus instead of setting it.
	/// </summary>
	private void StartPurchaseWaitingMenuState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("PurchaseWaitingLabel");
		hudManager.AddHudElement("MainMenu-Background");

		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
		}
	}
	
	private void EndPurchaseWaitingMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("PurchaseWaitingLabel");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Resets addLoadingScreenDone on entry, so each visit to the ad screen must run its own fade
	/// before UpdateAddsScreen loads the level.
	/// </summary>
	private void StartAddsScreenMenuState(bool aChangeHudElement)
	{
		addLoadingScreenDone = false;
		hudManager.AddHudElement("MainMenu-Background");

		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
		}
	}
	
	private void EndAddsScreenMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
			
	
	/// <summary>
	/// Purchase screen with back, purchase and check buttons. Focus is cleared rather than set to a
	/// button.
	/// </summary>
	private void StartPurchaseFullMenuState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("PurchaseFullBackToMainMenu");
		hudManager.AddHudElement("PurchaseFullButton");
		hudManager.AddHudElement("PurchaseCheckButton");
		hudManager.AddHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
		}
	}
	
	private void EndPurchaseFullMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("PurchaseFullBackToMainMenu");
		hudManager.RemoveHudElement("PurchaseFullButton");
		hudManager.RemoveHudElement("PurchaseCheckButton");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// Three profile slots plus back and delete buttons, with focus on the first slot.
	/// </summary>
	private void StartSelectProfileMenuGameState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("Profile0");
		hudManager.AddHudElement("Profile1");
		hudManager.AddHudElement("Profile2");
		hudManager.AddHudElement("SelectProfileBackToMainMenu");
		hudManager.AddHudElement("DeleteProfileButton");
		hudManager.AddHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("Profile0");		
		}
	}
	
	private void EndSelectProfileMenuGameState(bool aChangeHudElement)
	{		
		hudManager.RemoveHudElement("Profile0");
		hudManager.RemoveHudElement("Profile1");
		hudManager.RemoveHudElement("Profile2");
		hudManager.RemoveHudElement("SelectProfileBackToMainMenu");
		hudManager.RemoveHudElement("DeleteProfileButton");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	
	/// <summary>
	/// Re-runs OnAddedToHudManager on an element only if the HUD manager has it. This lets
	/// UpdateChallengeModeLevels name the buttons of all five worlds while only one world is shown.
	/// </summary>
	public void UpdateHudElement(string hudElementName)
	{
		if(hudManager.HasHudElement(hudElementName))
		{
			hudManager.GetHudElement(hudElementName).OnAddedToHudManager();
		}
	}
	
	//Only called when a change in current selected profile level is done
	public void ActivateUpdateChallengeModeLevels()
	{
		// Only sets a flag. The refresh runs on the next Update while a level selector state is
		// current, and it is dropped if the selector ends first.
		activateUpdateChallengeModeLevels = true;
	}
	
	//Update special level button's graphics
	private void UpdateChallengeModeLevels()
	{
		// World01 has eight numbered levels plus LevelVOID in capitals, while the other worlds
		// have seven plus LevelVoid. These names must match the ones added in
		// StartSelectLevelMenuGameState.
		UpdateHudElement("World01-Level01");
		UpdateHudElement("World01-Level02");
		UpdateHudElement("World01-Level03");
		UpdateHudElement("World01-Level04");
		UpdateHudElement("World01-Level05");
		UpdateHudElement("World01-Level06");
		UpdateHudElement("World01-Level07");
		UpdateHudElement("World01-Level08");
		UpdateHudElement("World01-LevelVOID");
		UpdateHudElement("World01-Background");
		
		
		UpdateHudElement("World02-Level01");
		UpdateHudElement("World02-Level02");
		UpdateHudElement("World02-Level03");
		UpdateHudElement("World02-Level04");
		UpdateHudElement("World02-Level05");
		UpdateHudElement("World02-Level06");
		UpdateHudElement("World02-Level07");
		UpdateHudElement("World02-LevelVoid");
		UpdateHudElement("World02-Background");
		
		
		UpdateHudElement("World03-Level01");
		UpdateHudElement("World03-Level02");
		UpdateHudElement("World03-Level03");
		UpdateHudElement("World03-Level04");
		UpdateHudElement("World03-Level05");
		UpdateHudElement("World03-Level06");
		UpdateHudElement("World03-Level07");
		UpdateHudElement("World03-LevelVoid");
		UpdateHudElement("World03-Background");
		
		
		UpdateHudElement("World04-Level01");
		UpdateHudElement("World04-Level02");
		UpdateHudElement("World04-Level03");
		UpdateHudElement("World04-Level04");
		UpdateHudElement("World04-Level05");
		UpdateHudElement("World04-Level06");
		UpdateHudElement("World04-Level07");
		UpdateHudElement("World04-LevelVoid");
		UpdateHudElement("World04-Background");
		
		
		UpdateHudElement("World05-Level01");
		UpdateHudElement("World05-Level02");
		UpdateHudElement("World05-Level03");
		UpdateHudElement("World05-Level04");
		UpdateHudElement("World05-Level05");
		UpdateHudElement("World05-Level06");
		UpdateHudElement("World05-Level07");
		UpdateHudElement("World05-LevelVoid");
		UpdateHudElement("World05-Background");
	}
		
	/// <summary>
	/// Builds one world's selector, keyed by 100 to 500. A link to the next world is added only
	/// when the profile level reaches that world's hundred: a profile level of 250 shows world 1's
	/// link to world 2 but not world 2's link to world 3. Worlds 2 to 5 always have a link back.
	/// Focus is set here regardless of aChangeHudElement.
	/// </summary>
	private void StartSelectLevelMenuGameState(int world, GameState oldGameState, bool aChangeHudElement)
	{
		bool focused = false;
		int profileLevel = profileManager.GetSelectedProfileLevel();
		
		// Called before any button is added, so the buttons are built after the profile's colour
		// events have been checked.
		profileManager.CheckColorEventsClearedLevelsAndGetColors();
		hudManager.AddHudElement("LineAlpha");
		switch (world)
		{
		case 100:
			hudManager.AddHudElement("World01-Background");
			hudManager.AddHudElement("World01-Label");
			hudManager.AddHudElement("World01-Level01");
			hudManager.AddHudElement("World01-Level02");
			hudManager.AddHudElement("World01-Level03");
			hudManager.AddHudElement("World01-Level04");
			hudManager.AddHudElement("World01-Level05");
			hudManager.AddHudElement("World01-Level06");
			hudManager.AddHudElement("World01-Level07");
			hudManager.AddHudElement("World01-Level08");
			hudManager.AddHudElement("World01-LevelVOID");
			
			//Check whether second world is unlocked
			if(profileLevel >= 200)
			{
				hudManager.AddHudElement("World01-World02Levels");
				hudManager.GetHudElement("World01-LevelVOID").mRightHudElement = hudManager.GetHudElement("World01-World02Levels");
				hudManager.GetHudElement("World01-World02Levels").mLeftHudElement = hudManager.GetHudElement("World01-LevelVOID");
			}
			
			//Don't remember last level when level menu shown initialy, but last time we pressed ESC
			if(mLastLevelSelector == 0)
			{
				// mLastLevelSelector is 0 when the selector is entered from outside it, and only
				// then is focus placed on the last level played. For example, a last level of 105
				// focuses World01-Level05. A last level from another world returns empty and falls
				// through to the test below.
				string lastLevelSelector = GetLastLevelPlayed(1);
				//If last level played was not found, start from World level 1
				if(lastLevelSelector != string.Empty)
				{
					hudManager.SetFocus(lastLevelSelector);
					focused = true;
				}
			}
			//If last level played is wrong or the player has finished the game once before and he hasa already reached world1 again, just put focus on the first level
			//Or put focus on last focused level selector
			if(focused == false)
			{
				// When arriving from a higher world, mLastLevelSelector holds that world's number,
				// so focus lands on LevelVOID, next to the link just used. Arriving from world 2
				// gives 200, which passes this test.
				if(mLastLevelSelector >= 200)
				{
					hudManager.SetFocus("World01-LevelVOID");
				}
				else
				{
					hudManager.SetFocus("World01-Level01");
				}
			}
			
			hudManager.AddHudElement("SelectLevelBackToMainMenu1");
			
			hudManager.GetHudElement("SelectLevelBackToMainMenu1").mLeftHudElement = null;
			break;
		case 200:
			hudManager.AddHudElement("World02-Background");
			hudManager.AddHudElement("World02-Label");
			hudManager.AddHudElement("World02-Level01");
			hudManager.AddHudElement("World02-Level02");
			hudManager.AddHudElement("World02-Level03");
			hudManager.AddHudElement("World02-Level04");
			hudManager.AddHudElement("World02-Level05");
			hudManager.AddHudElement("World02-Level06");
			hudManager.AddHudElement("World02-Level07");
			hudManager.AddHudElement("World02-LevelVoid");
			
			//Check whether third world is unlocked
			if(profileLevel >= 300)
			{
				hudManager.AddHudElement("World02-World03Levels");
				hudManager.GetHudElement("World02-LevelVoid").mRightHudElement = hudManager.GetHudElement("World02-World03Levels");
				hudManager.GetHudElement("World02-World03Levels").mLeftHudElement = hudManager.GetHudElement("World02-LevelVoid");
			}
			
			//Just do sideways movement from World01
			hudManager.AddHudElement("World02-World01Levels");
			hudManager.GetHudElement("World02-Level01").mLeftHudElement = hudManager.GetHudElement("World02-World01Levels");
			hudManager.GetHudElement("World02-World01Levels").mRightHudElement = hudManager.GetHudElement("World02-Level01");
			
			//Don't remember last level when level menu shown initialy, but last time we pressed ESC
			if(mLastLevelSelector == 0)
			{
				string lastLevelSelector = GetLastLevelPlayed(2);
				//If last level played was not found, start from World level 1
				if(lastLevelSelector != string.Empty)
				{
					hudManager.SetFocus(lastLevelSelector);
					focused = true;
				}
			}
			//If last level played is wrong or the player has finished the game once before and he hasa already reached world1 again, just put focus on the first level
			//Or put focus on last focused level selector
			if(focused == false)
			{
				// Arriving from world 3 (300) puts focus on LevelVoid, while a value of 100 from
				// world 1 puts it on Level01.
				if(mLastLevelSelector >= 300)
				{
					hudManager.SetFocus("World02-LevelVoid");
				}
				else
				{
					hudManager.SetFocus("World02-Level01");
				}
			}
			
			hudManager.AddHudElement("SelectLevelBackToMainMenu2");
			
			hudManager.GetHudElement("SelectLevelBackToMainMenu2").mLeftHudElement = null;
			break;
		case 300:
			hudManager.AddHudElement("World03-Background");
			hudManager.AddHudElement("World03-Label");
			hudManager.AddHudElement("World03-Level01");
			hudManager.AddHudElement("World03-Level02");
			hudManager.AddHudElement("World03-Level03");
			hudManager.AddHudElement("World03-Level04");
			hudManager.AddHudElement("World03-Level05");
			hudManager.AddHudElement("World03-Level06");
			hudManager.AddHudElement("World03-Level07");
			hudManager.AddHudElement("World03-LevelVoid");
			hudManager.AddHudElement("World03-World02Levels");
			hudManager.GetHudElement("World03-Level01").mLeftHudElement = hudManager.GetHudElement("World03-World02Levels");
			hudManager.GetHudElement("World03-World02Levels").mRightHudElement = hudManager.GetHudElement("World03-Level01");
			
			//Check whether fourth world is unlocked
			if(profileLevel >= 400)
			{
				hudManager.AddHudElement("World03-World04Levels");
				hudManager.GetHudElement("World03-LevelVoid").mRightHudElement = hudManager.GetHudElement("World03-World04Levels");
				hudManager.GetHudElement("World03-World04Levels").mLeftHudElement = hudManager.GetHudElement("World03-LevelVoid");
			}
			
			//Don't remember last level when level menu shown initialy, but last time we pressed ESC
			if(mLastLevelSelector == 0)
			{
				string lastLevelSelector = GetLastLevelPlayed(3);
				//If last level played was not found, start from World level 1
				if(lastLevelSelector != string.Empty)
				{
					hudManager.SetFocus(lastLevelSelector);
					focused = true;
				}
			}
			//If last level played is wrong or the player has finished the game once before and he hasa already reached world1 again, just put focus on the first level
			//Or put focus on last focused level selector
			if(focused == false)
			{
				// The threshold is 300, this world's own number. Arriving from world 4 (400) or
				// reloading world 3 picks LevelVoid, and arriving from world 2 (200) picks
				// Level01.
				if(mLastLevelSelector >= 300)
				{
					hudManager.SetFocus("World03-LevelVoid");
				}
				else
				{
					hudManager.SetFocus("World03-Level01");
				}
			}
			
			hudManager.AddHudElement("SelectLevelBackToMainMenu3");
			
			hudManager.GetHudElement("SelectLevelBackToMainMenu3").mLeftHudElement = null;
			break;
		case 400:
			hudManager.AddHudElement("World04-Background");
			hudManager.AddHudElement("World04-Label");
			hudManager.AddHudElement("World04-Level01");
			hudManager.AddHudElement("World04-Level02");
			hudManager.AddHudElement("World04-Level03");
			hudManager.AddHudElement("World04-Level04");
			hudManager.AddHudElement("World04-Level05");
			hudManager.AddHudElement("World04-Level06");
			hudManager.AddHudElement("World04-Level07");
			hudManager.AddHudElement("World04-LevelVoid");
			hudManager.AddHudElement("World04-World03Levels");
			hudManager.GetHudElement("World04-Level01").mLeftHudElement = hudManager.GetHudElement("World04-World03Levels");
			hudManager.GetHudElement("World04-World03Levels").mRightHudElement = hudManager.GetHudElement("World04-Level01");
			
			//Check whether fifth world is unlocked
			if(profileLevel >= 500)
			{
				hudManager.AddHudElement("World04-World05Levels");
				hudManager.GetHudElement("World04-LevelVoid").mRightHudElement = hudManager.GetHudElement("World04-World05Levels");
				hudManager.GetHudElement("World04-World05Levels").mLeftHudElement = hudManager.GetHudElement("World04-LevelVoid");
			}
			
			//Don't remember last level when level menu shown initialy, but last time we pressed ESC
			if(mLastLevelSelector == 0)
			{
				string lastLevelSelector = GetLastLevelPlayed(4);
				//If last level played was not found, start from World level 1
				if(lastLevelSelector != string.Empty)
				{
					hudManager.SetFocus(lastLevelSelector);
					focused = true;
				}
			}
			//If last level played is wrong or the player has finished the game once before and he hasa already reached world1 again, just put focus on the first level
			//Or put focus on last focused level selector
			if(focused == false)
			{
				// Arriving from world 5 (500) or reloading world 4 puts focus on LevelVoid;
				// arriving from world 3 puts it on Level01.
				if(mLastLevelSelector >= 400)
				{
					hudManager.SetFocus("World04-LevelVoid");
				}
				else
				{
					hudManager.SetFocus("World04-Level01");
				}
			}
			
			hudManager.AddHudElement("SelectLevelBackToMainMenu4");
			
			hudManager.GetHudElement("SelectLevelBackToMainMenu4").mLeftHudElement = null;
			break;
		case 500:
			hudManager.AddHudElement("World05-Label");
			hudManager.AddHudElement("World05-Level01");
			hudManager.AddHudElement("World05-Level02");
			hudManager.AddHudElement("World05-Level03");
			hudManager.AddHudElement("World05-Level04");
			hudManager.AddHudElement("World05-Level05");
			hudManager.AddHudElement("World05-Level06");
			hudManager.AddHudElement("World05-Level07");
			hudManager.AddHudElement("World05-LevelVoid");
			hudManager.AddHudElement("World05-Background");
			hudManager.AddHudElement("World05-World04Levels");
			hudManager.GetHudElement("World05-World04Levels").mRightHudElement = hudManager.GetHudElement("World05-Level01");
			hudManager.GetHudElement("World05-Level01").mLeftHudElement = hudManager.GetHudElement("World05-World04Levels");
			
			//Don't remember last level when level menu shown initialy, but last time we pressed ESC
			if(mLastLevelSelector == 0)
			{
				string lastLevelSelector = GetLastLevelPlayed(5);
				//If last level played was not found, start from World level 1
				if(lastLevelSelector != string.Empty)
				{
					hudManager.SetFocus(lastLevelSelector);
					focused = true;
				}
			}
			//If last level played is wrong or the player has finished the game once before and he hasa already reached world1 again, just put focus on the first level
			//Or put focus on last focused level selector
			if(focused == false)
			{				
				// World 5 has no higher world, so without a last level played in it, focus starts
				// on Level01.
				hudManager.SetFocus("World05-Level01");
			}
			
			hudManager.AddHudElement("SelectLevelBackToMainMenu5");
			
			hudManager.GetHudElement("SelectLevelBackToMainMenu5").mLeftHudElement = null;
			break;
		default:
			break;
		}
			
		//Save last position in the level selector. This allows us to remember last focus if we pressed ESC and came back again.
		mLastLevelSelector = world;
	}
		
	/// <summary>
	/// Removes the world's elements, including next-world links that may not have been added, and
	/// cancels any pending button refresh. It resets mLastLevelSelector to 0 unless the destination
	/// read from nextGameState is another level selector. So world 2 to world 3 keeps 200 for the
	/// focus choice, while leaving for a level or the main menu forgets it.
	/// </summary>
	private void EndSelectLevelMenuGameState(int world, bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("Challenge-Background");
		hudManager.RemoveHudElement("SelectLevelBackToMainMenu");
		hudManager.RemoveHudElement("ChallengeModeButton");
		hudManager.RemoveHudElement("LineAlpha");
		//I have to remove all levels no matter what colors where finished in challenge.
		switch (world)
		{
		case 100:
			hudManager.RemoveHudElement("World01-Background");
			hudManager.RemoveHudElement("World01-World02Levels");
			hudManager.RemoveHudElement("World01-Label");
			hudManager.RemoveHudElement("World01-Level01");
			hudManager.RemoveHudElement("World01-Level02");
			hudManager.RemoveHudElement("World01-Level03");
			hudManager.RemoveHudElement("World01-Level04");
			hudManager.RemoveHudElement("World01-Level05");
			hudManager.RemoveHudElement("World01-Level06");
			hudManager.RemoveHudElement("World01-Level07");
			hudManager.RemoveHudElement("World01-Level08");
			hudManager.RemoveHudElement("World01-LevelVOID");
			hudManager.RemoveHudElement("SelectLevelBackToMainMenu1");
			break;
		case 200:
			hudManager.RemoveHudElement("World02-Background");
			hudManager.RemoveHudElement("World02-Label");
			hudManager.RemoveHudElement("World02-World01Levels");
			hudManager.RemoveHudElement("World02-World03Levels");
			hudManager.RemoveHudElement("World02-Level01");
			hudManager.RemoveHudElement("World02-Level02");
			hudManager.RemoveHudElement("World02-Level03");
			hudManager.RemoveHudElement("World02-Level04");
			hudManager.RemoveHudElement("World02-Level05");
			hudManager.RemoveHudElement("World02-Level06");
			hudManager.RemoveHudElement("World02-Level07");
			hudManager.RemoveHudElement("World02-LevelVoid");
			hudManager.RemoveHudElement("SelectLevelBackToMainMenu2");
			break;
		case 300:
			hudManager.RemoveHudElement("World03-Background");
			hudManager.RemoveHudElement("World03-Label");
			hudManager.RemoveHudElement("World03-World02Levels");
			hudManager.RemoveHudElement("World03-World04Levels");
			hudManager.RemoveHudElement("World03-Level01");
			hudManager.RemoveHudElement("World03-Level02");
			hudManager.RemoveHudElement("World03-Level03");
			hudManager.RemoveHudElement("World03-Level04");
			hudManager.RemoveHudElement("World03-Level05");
			hudManager.RemoveHudElement("World03-Level06");
			hudManager.RemoveHudElement("World03-Level07");
			hudManager.RemoveHudElement("World03-LevelVoid");
			hudManager.RemoveHudElement("SelectLevelBackToMainMenu3");
			break;
		case 400:
			hudManager.RemoveHudElement("World04-Background");
			hudManager.RemoveHudElement("World04-Label");
			hudManager.RemoveHudElement("World04-World03Levels");
			hudManager.RemoveHudElement("World04-World05Levels");
			hudManager.RemoveHudElement("World04-Level01");
			hudManager.RemoveHudElement("World04-Level02");
			hudManager.RemoveHudElement("World04-Level03");
			hudManager.RemoveHudElement("World04-Level04");
			hudManager.RemoveHudElement("World04-Level05");
			hudManager.RemoveHudElement("World04-Level06");
			hudManager.RemoveHudElement("World04-Level07");
			hudManager.RemoveHudElement("World04-LevelVoid");
			hudManager.RemoveHudElement("SelectLevelBackToMainMenu4");
			break;
		case 500:
			hudManager.RemoveHudElement("World05-Background");
			hudManager.RemoveHudElement("World05-Label");
			hudManager.RemoveHudElement("World05-World04Levels");
			hudManager.RemoveHudElement("World05-Level01");
			hudManager.RemoveHudElement("World05-Level02");
			hudManager.RemoveHudElement("World05-Level03");
			hudManager.RemoveHudElement("World05-Level04");
			hudManager.RemoveHudElement("World05-Level05");
			hudManager.RemoveHudElement("World05-Level06");
			hudManager.RemoveHudElement("World05-Level07");
			hudManager.RemoveHudElement("World05-LevelVoid");
			hudManager.RemoveHudElement("SelectLevelBackToMainMenu5");
			break;
		default:
			break;
		}
		
		//Deactivate any update to special level buttons
		activateUpdateChallengeModeLevels = false;
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
		//If we are going into a level and not out of the level selection we reset where in the menu are we
		GameState nextState = GetNextGameState();
		if(nextState != GameState.SelectLevelMenuWorld01 
			&& nextState != GameState.SelectLevelMenuWorld02
			&& nextState != GameState.SelectLevelMenuWorld03
			&& nextState != GameState.SelectLevelMenuWorld04
			&& nextState != GameState.SelectLevelMenuWorld05)
		{
			mLastLevelSelector = 0;
		}
	}
		
	/// <summary>
	/// Reset confirmation reached from the HUD palette. Yes is linked right to this screen's own No
	/// button, and ESC returns straight to Playing.
	/// </summary>
	private void StartPauseHudPaletteConfirmResetLevelState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmResetLevelNoFromHudPalette");
		hudManager.AddHudElement("ConfirmResetLevelYes");
		hudManager.GetHudElement("ConfirmResetLevelYes").mRightHudElement = hudManager.GetHudElement("ConfirmResetLevelNoFromHudPalette");
		hudManager.AddHudElement("ConfirmResetLevelIcon");
		hudManager.AddHudElement("ConfirmResetLevelLabelFromHudPalette");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmResetLevelYes");
		}
	}

	private void EndPauseHudPaletteConfirmResetLevelState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmResetLevelNoFromHudPalette");
		hudManager.RemoveHudElement("ConfirmResetLevelYes");
		hudManager.RemoveHudElement("ConfirmResetLevelIcon");
		hudManager.RemoveHudElement("ConfirmResetLevelLabelFromHudPalette");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// End-of-demo screen with purchase buttons and focus on FullVersionButton. ESC leaves this
	/// screen unchanged.
	/// </summary>
	private void StartEndDemoScreenGameState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("MainMenu-Background");
		hudManager.AddHudElement("FullVersionButton");
		hudManager.AddHudElement("SteamGreenlightButton");
		hudManager.AddHudElement("NoThanksButton");
		
		hudManager.AddHudElement("Title"); //This is a countdown
		 
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("FullVersionButton");		
		}
		
	}
	
	private void EndEndDemoScreenGameState(bool aChangeHudElement)	{
		hudManager.RemoveHudElement("MainMenu-Background");
		hudManager.RemoveHudElement("FullVersionButton");
		hudManager.RemoveHudElement("SteamGreenlightButton");
		hudManager.RemoveHudElement("NoThanksButton");
		hudManager.RemoveHudElement("Title");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();		
		}
	}

	/// <summary>
	/// Pause menu built over HudPauseBackground with focus on resume. ESC here returns to
	/// gameStateBeforePause.
	/// </summary>
	private void StartPauseGameState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("HudPauseSettingsMenu");
		hudManager.AddHudElement("HudPauseBackToMainMenu");
		hudManager.AddHudElement("HudPauseResetLevel");
		hudManager.AddHudElement("HudPauseResumeGame");
		hudManager.AddHudElement("HudPauseBackground");
		hudManager.AddHudElement("HudPauseSteamGreenlightButton");
		hudManager.AddHudElement("HudPauseFullVersionButton");
		hudManager.AddHudElement("HudPauseSoundCheckbox");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("HudPauseResumeGame");		
		}
	}
	
	private void EndPauseGameState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("HudPauseSettingsMenu");
		hudManager.RemoveHudElement("HudPauseBackToMainMenu");
		hudManager.RemoveHudElement("HudPauseResetLevel");
		hudManager.RemoveHudElement("HudPauseResumeGame");
		hudManager.RemoveHudElement("HudPauseBackground");
		hudManager.RemoveHudElement("HudPauseSteamGreenlightButton");
		hudManager.RemoveHudElement("HudPauseFullVersionButton");
		hudManager.RemoveHudElement("HudPauseSoundCheckbox");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();		
		}
	}

	/// <summary>
	/// Entered from MainMenu through the inside void transition and left to MainMenu through the
	/// outside one. Focus starts on Yes.
	/// </summary>
	private void StartConfirmNewGameMenuState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmNewGameNo");
		hudManager.AddHudElement("ConfirmNewGameYes");
		hudManager.AddHudElement("ConfirmNewGameIcon");
		hudManager.AddHudElement("ConfirmNewGameLabel");
		hudManager.AddHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmNewGameYes");
		}
	}

	private void EndConfirmNewGameMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmNewGameNo");
		hudManager.RemoveHudElement("ConfirmNewGameYes");
		hudManager.RemoveHudElement("ConfirmNewGameIcon");
		hudManager.RemoveHudElement("ConfirmNewGameLabel");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	private void StartConfirmMinigameBackToMainMenuState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmMinigameBackToMainMenuNo");
		hudManager.AddHudElement("ConfirmMinigameBackToMainMenuYes");
		hudManager.AddHudElement("ConfirmMinigameBackToMainMenuIcon");
		hudManager.AddHudElement("ConfirmMinigameBackToMainMenuLabel");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmMinigameBackToMainMenuYes");
		}
	}

	private void EndConfirmMinigameBackToMainMenuState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmMinigameBackToMainMenuNo");
		hudManager.RemoveHudElement("ConfirmMinigameBackToMainMenuYes");
		hudManager.RemoveHudElement("ConfirmMinigameBackToMainMenuIcon");
		hudManager.RemoveHudElement("ConfirmMinigameBackToMainMenuLabel");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	private void StartConfirmMinigameResetLevel(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmMinigameResetLevelYes");
		hudManager.AddHudElement("ConfirmMinigameResetLevelIcon");
		hudManager.AddHudElement("ConfirmMinigameResetLevelNo");
		hudManager.AddHudElement("ConfirmMinigameResetLevelLabel");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmMinigameResetLevelYes");
		}
	}
	
	private void EndConfirmMinigameResetLevel(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmMinigameResetLevelYes");
		hudManager.RemoveHudElement("ConfirmMinigameResetLevelIcon");
		hudManager.RemoveHudElement("ConfirmMinigameResetLevelNo");
		hudManager.RemoveHudElement("ConfirmMinigameResetLevelLabel");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	
	private void StartPauseConfirmBackToMainMenuState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmBackToMainMenuNo");
		hudManager.AddHudElement("ConfirmBackToMainMenuYes");
		hudManager.AddHudElement("ConfirmBackToMainMenuIcon");
		hudManager.AddHudElement("ConfirmBackToMainMenuLabel");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmBackToMainMenuYes");		
		}
	}
	
	
	/// <summary>
	/// When confirming back to the main menu leads to LoadingMenuMode, the painter is removed as
	/// well, so no playing HUD is left in menu mode.
	/// </summary>
	private void EndPauseConfirmBackToMainMenuState(GameState newState, bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmBackToMainMenuNo");
		hudManager.RemoveHudElement("ConfirmBackToMainMenuYes");
		hudManager.RemoveHudElement("ConfirmBackToMainMenuIcon");
		hudManager.RemoveHudElement("ConfirmBackToMainMenuLabel");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(newState == GameState.LoadingMenuMode)
		{
			RemoveAllPlayingHudStuff();
		}
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Yes is linked right to No. The palette variant above uses a different No button with the
	/// same Yes.
	/// </summary>
	private void StartPauseConfirmResetLevelState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ConfirmResetLevelNo");
		hudManager.AddHudElement("ConfirmResetLevelYes");
		hudManager.GetHudElement("ConfirmResetLevelYes").mRightHudElement = hudManager.GetHudElement("ConfirmResetLevelNo");
		hudManager.AddHudElement("ConfirmResetLevelIcon");
		hudManager.AddHudElement("ConfirmResetLevelLabel");
		hudManager.AddHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("ConfirmResetLevelYes");		
		}
	}
	
	private void EndPauseConfirmResetLevelState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ConfirmResetLevelNo");
		hudManager.RemoveHudElement("ConfirmResetLevelYes");
		hudManager.RemoveHudElement("ConfirmResetLevelIcon");
		hudManager.RemoveHudElement("ConfirmResetLevelLabel");
		hudManager.RemoveHudElement("HudPauseBackground");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
		
	/// <summary>
	/// Clears focus, then asks Unity to quit. In the editor Application.Quit has no effect, so the
	/// state stays Quit there.
	/// </summary>
	private void StartQuitState(bool aChangeHudElement)
	{	
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);		
			hudManager.InvalidateDeactivateNavigation();
		}	
		
		Application.Quit();
	}
	
	private void EndQuitState(bool aChangeHudElement)
	{
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	
	/// <summary>
	/// Used for both name-entry states. The profile button's slot is set to currentProfileSlot
	/// before the element is added. The button is then disabled, its text is cleared and set to
	/// white, and the keyboard reader is shown with the profile manager's name length limit.
	/// </summary>
	private void StartKeyboardInputProfileNameState(bool aChangeHudElement)
	{
		
		//Add and disable profile
		VD_HudButtonProfile profileButton = GameObject.Find ("ProfileToInputName").GetComponent(typeof(VD_HudButtonProfile)) as VD_HudButtonProfile;
		//Reload profile
		profileButton.profileSlotNumber = currentProfileSlot;		
		
		
		hudManager.AddHudElement("ProfileToInputName");
		hudManager.AddHudElement("MainMenu-Background");
		
		hudManager.AddHudElement("InputProfileNameLabel");
		
		profileButton.Disable();
		
		TextMesh profileLabel = GameObject.Find ("ProfileToInputName").transform.FindChild("AssociatedText").GetComponent<TextMesh>();	
		profileLabel.text = string.Empty;
		profileLabel.renderer.material.color = Color.white;
		
		keyboardInput.Show(true,profileManager.maxProfileNameCharacters);
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
		}
	}
		
	/// <summary>
	/// Also removes BackToMainMenu, which UpdateKeyBoardInput adds once text is typed, and hides
	/// the keyboard reader. For the first-time state, EndGameState then creates the profile after
	/// this returns.
	/// </summary>
	private void EndKeyboardInputProfileNameState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("BackToMainMenu");
		hudManager.RemoveHudElement("ProfileToInputName");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		hudManager.RemoveHudElement("InputProfileNameLabel");
		keyboardInput.Hide();
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}

	/// <summary>
	/// Cut scenes add no HUD here. Starting and ending one only clears focus and navigation when
	/// the flag is set.
	/// </summary>
	private void StartCutSceneStoryTellingState(bool aChangeHudElement)
	{
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	private void EndCutSceneStoryTellingState(bool aChangeHudElement)
	{
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Controls choice for a first start. Focus is cleared instead of set, and MainMenu reaches
	/// this state through the inside void transition.
	/// </summary>
	private void StartSelectControlsFirstTimeState(bool aChangeHudElement)
	{
		hudManager.AddHudElement("ControlsButtonAccelerometerFirstTime");
		hudManager.AddHudElement("ControlsButtonTwoFingersFirstTime");
		hudManager.AddHudElement("ControlsLabelFirstTime");
		hudManager.AddHudElement("ConfirmSelectControlsFirstTime");
		hudManager.AddHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	private void EndSelectControlsFirstTimeState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ControlsButtonAccelerometerFirstTime");
		hudManager.RemoveHudElement("ControlsButtonTwoFingersFirstTime");
		hudManager.RemoveHudElement("ControlsLabelFirstTime");
		hudManager.RemoveHudElement("ConfirmSelectControlsFirstTime");
		hudManager.RemoveHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	/// <summary>
	/// Pauses audio while the language is picked; the End partner unpauses it.
	/// </summary>
	private void StartSelectLanguageFirstTimeState(bool aChangeHudElement)
	{
		AddLanguageSelector(aChangeHudElement);
		hudManager.AddHudElement("MainMenu-Background");
		hudManager.AddHudElement("SoundCheckbox");
		
		
		//Pause audio
		audioManager.Pause();
				
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("LanguageButtonEnglish");
		}
	}
	
	/// <summary>
	/// Marks the default language as chosen, saves meta profile data for slots 0 and 1, then
	/// unpauses audio. It also removes FullVersionButton and SteamGreenlightButton, which Start
	/// does not add.
	/// </summary>
	private void EndSelectLanguageFirstTimeState(bool aChangeHudElement)
	{
		RemoveLanguageSelector(aChangeHudElement);
		hudManager.RemoveHudElement("MainMenu-Background");
		hudManager.RemoveHudElement("SoundCheckbox");
		hudManager.RemoveHudElement("FullVersionButton");
		hudManager.RemoveHudElement("SteamGreenlightButton");
		hudManager.RemoveHudElement("SoundCheckbox");
		
		//Saving language
		profileManager.hasSelectedDefaultLanguage = true;
		profileManager.SaveMetaProfileData(0);
		profileManager.SaveMetaProfileData(1);
		
		//Unpause audio
		audioManager.Unpause();
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}		
	}
	
	/// <summary>
	/// The shared profile button is pointed at profileSlotToDelete before it is added, so it shows
	/// the slot about to be deleted. It is then disabled, and focus starts on Yes.
	/// </summary>
	private void StartDeleteProfileConfirmationGameState(bool aChangeHudElement)
	{
		VD_HudButtonProfile profileButton = GameObject.Find ("ProfileToConfirmDelete").GetComponent(typeof(VD_HudButtonProfile)) as VD_HudButtonProfile;
		//Show the profile that is going to be deleted
		profileButton.profileSlotNumber = profileSlotToDelete;
				
		hudManager.AddHudElement("ProfileToConfirmDelete");
		
		profileButton.Disable();
		hudManager.AddHudElement("DeleteProfileNo");
		hudManager.AddHudElement("DeleteProfileYes");
		hudManager.AddHudElement("ConfirmEraseProfileIcon");
		hudManager.AddHudElement("ConfirmEraseProfileLabel");
		hudManager.AddHudElement("MainMenu-Background");
		
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus("DeleteProfileYes");		
		}
		
	}
	
	private void EndDeleteProfileConfirmationGameState(bool aChangeHudElement)
	{
		hudManager.RemoveHudElement("ProfileToConfirmDelete");
		hudManager.RemoveHudElement("DeleteProfileNo");
		hudManager.RemoveHudElement("DeleteProfileYes");
		hudManager.RemoveHudElement("ConfirmEraseProfileIcon");
		hudManager.RemoveHudElement("ConfirmEraseProfileLabel");
		hudManager.RemoveHudElement("MainMenu-Background");
						
		if(aChangeHudElement == true)
		{
			hudManager.SetFocus(string.Empty);
			hudManager.InvalidateDeactivateNavigation();
		}
	}
	
	private void CheckPromptRateApplication()
	{
		rateApp.RateAppPetition();
	}

	/// <summary>
	/// Maps ESC in each state to the state one level up and plays a click. The click is skipped
	/// only where playSound is cleared: on MainMenu; in Playing or Minigame while the loading
	/// screen is not clear, or while control is off for Playing; and in the art gallery without its
	/// back button. In every other state, including EndDemoScreen and a level selector with the
	/// mouse hidden, it plays even when nothing changes.
	/// </summary>
	public void OnESCAction()
	{
		//Some gamestates ESC has no meaning. don't play sound
		bool playSound = true;
		
		switch (currentGameState)
		{
		case GameState.SettingsMenu:
			SetGameState(GameState.MainMenu);
			break;
		case GameState.PauseSettingsMenu:
			SetGameState(GameState.PauseMainMenu);
			break;
		case GameState.EndDemoScreen:
			break;
		case GameState.SelectProfileMenu:
			SetGameState(GameState.MainMenu);
			break;
		case GameState.DeleteProfileConfirmation:
			SetGameState(GameState.SelectProfileMenu);
			break;
		case GameState.SelectLevelMenuWorld01:
			// In the level selectors, ESC returns to the main menu only while the brush manager
			// reports the mouse as visible.
			if(brushManager.IsMouseVisisble() == true)
			{
				SetGameState(GameState.MainMenu);
			}
			break;
		case GameState.SelectLevelMenuWorld02:
			if(brushManager.IsMouseVisisble() == true)
			{
				SetGameState(GameState.MainMenu);
			}
			break;
		case GameState.SelectLevelMenuWorld03:
			if(brushManager.IsMouseVisisble() == true)
			{
				SetGameState(GameState.MainMenu);
			}
			break;
		case GameState.SelectLevelMenuWorld04:
			if(brushManager.IsMouseVisisble() == true)
			{
				SetGameState(GameState.MainMenu);
			}
			break;
		case GameState.SelectLevelMenuWorld05:
			if(brushManager.IsMouseVisisble() == true)
			{
				SetGameState(GameState.MainMenu);
			}
			break;
		case GameState.MainMenu:
			playSound = false;
			break;
		case GameState.Playing:
			//If in mini-menu mode, mini-menu has to disappear first
			if(hudLoading.IsClear() == true	&& inputManager.CanControl() == true)
			{
				SetGameState(GameState.PauseMainMenu);
			}
			else
			{
				playSound = false;
			}
			break;
		case GameState.PauseMainMenu:
			//Going back to the state before paused, so we unpause automatically
			SetGameState(gameStateBeforePause);
			break;
		case GameState.KeyboardInputProfileName:
			SetGameState(GameState.SelectProfileMenu);
			break;
		case GameState.KeyboardInputProfileNameFirstTime:
			SetGameState(GameState.MainMenu);
			break;
		case GameState.PauseHudPaletteConfirmResetLevel:
			SetGameState(GameState.Playing);
			break;
		case GameState.ExtrasMenu:
			SetGameState(GameState.MainMenu);
			break;
		case GameState.PauseConfirmBackToMainMenu:
			SetGameState(GameState.PauseMainMenu);
			break;
		case GameState.PauseConfirmResetLevel:
			SetGameState(GameState.PauseMainMenu);
			break;
		case GameState.Minigame:
			//If in mini-menu mode, mini-menu has to disappear first
			if(hudLoading.IsClear()== true)
			{
				SetGameState(GameState.MinigamePause);
			}
			else
			{
				playSound = false;
			}
			break;
		case GameState.MinigamePause:
			SetGameState(GameState.Minigame);
			break;
		case GameState.ConfirmMinigameResetLevel:
			SetGameState(GameState.MinigameFinish);
			break;
		case GameState.ConfirmMinigameBackToMainMenu:
			SetGameState(GameState.MinigameFinish);
			break;
		case GameState.ConfirmNewGame:
			SetGameState(GameState.MainMenu);
			break;
		case GameState.ConfirmPauseMinigameResetLevel:
			SetGameState(GameState.MinigamePause);
			break;
		case GameState.ConfirmPauseMinigameBackToMainMenu:
			SetGameState(GameState.MinigamePause);
			break;
		case GameState.PauseMinigameSettingsMenu:
			SetGameState(GameState.MinigamePause);
			break;
		case GameState.ArtGallery:
			// The art gallery is left through its back button's DoClick rather than through
			// SetGameState, so whatever that button does when clicked runs here.
			if(hudManager.HasHudElement("ExtrasBackToMainMenu"))
			 	hudManager.GetHudElement("ExtrasBackToMainMenu").DoClick(2);
			else
			{
				playSound = false;
			}
			break;
		case GameState.QualityOptions:
			SetGameState(GameState.SettingsMenu);
			break;
		case GameState.PauseQualityOptions:
			SetGameState(GameState.PauseSettingsMenu);
			break;		
			
		default:
			break;
		}
		
		//If we did something
		if(playSound)
		{
			audioManager.PlayFx("FxClick", gameObject, true);
		}
	}
	
	
	/// <summary>
	/// Turns the profile's last level played into the button name for world aWorld, or returns
	/// empty when that level belongs to another world. World 1 covers 101 to 109, with 109 as
	/// LevelVOID; worlds 2 to 5 cover x01 to x08, with x08 as LevelVoid. For example, 305 with
	/// aWorld 3 gives World03-Level05, but with aWorld 2 it gives empty.
	/// </summary>
	private string GetLastLevelPlayed(int aWorld)
	{		
    	int lastLevelFound = profileManager.GetSelectedProfileLastLevelPlayed();
		switch(aWorld)
		{
		case 1:
			switch(lastLevelFound)
			{
			case 101:
				return "World01-Level01";
			case 102:
				return "World01-Level02";
			case 103:
				return "World01-Level03";
			case 104:
				return "World01-Level04";
			case 105:
				return "World01-Level05";
			case 106:
				return "World01-Level06";
			case 107:
				return "World01-Level07";
			case 108:
				return "World01-Level08";
			case 109:
				return "World01-LevelVOID";
			default:
				return string.Empty;
			}
		case 2:
			switch(lastLevelFound)
			{
			case 201:
				return "World02-Level01";
			case 202:
				return "World02-Level02";
			case 203:
				return "World02-Level03";
			case 204:
				return "World02-Level04";
			case 205:
				return "World02-Level05";
			case 206:
				return "World02-Level06";
			case 207:
				return "World02-Level07";
			case 208:
				return "World02-LevelVoid";
			default:
				return string.Empty;
			}
			case 3:
			switch(lastLevelFound)
			{
			case 301:
				return "World03-Level01";
			case 302:
				return "World03-Level02";
			case 303:
				return "World03-Level03";
			case 304:
				return "World03-Level04";
			case 305:
				return "World03-Level05";
			case 306:
				return "World03-Level06";
			case 307:
				return "World03-Level07";
			case 308:
				return "World03-LevelVoid";
			default:
				return string.Empty;
			}
			case 4:
			switch(lastLevelFound)
			{
			case 401:
				return "World04-Level01";
			case 402:
				return "World04-Level02";
			case 403:
				return "World04-Level03";
			case 404:
				return "World04-Level04";
			case 405:
				return "World04-Level05";
			case 406:
				return "World04-Level06";
			case 407:
				return "World04-Level07";
			case 408:
				return "World04-LevelVoid";
			default:
				return string.Empty;
			}
			case 5:
			switch(lastLevelFound)
			{
			case 501:
				return "World05-Level01";
			case 502:
				return "World05-Level02";
			case 503:
				return "World05-Level03";
			case 504:
				return "World05-Level04";
			case 505:
				return "World05-Level05";
			case 506:
				return "World05-Level06";
			case 507:
				return "World05-Level07";
			case 508:
				return "World05-LevelVoid";
			default:
				return string.Empty;
			}
		default:
			return string.Empty;
		}
	}
}
