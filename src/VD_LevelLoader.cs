/*
 * Sets up a level when its scene starts. It creates any missing persistent managers and cameras,
 * calls Initialize only on the ones it created, and starts the managers updating. It then hands
 * the level's inspector settings to the game world, physics, audio and menu managers. Start runs
 * these steps in order: instantiate, initialize, start updating. It then calls
 * SetGameWorldManagerStuff, which spawns the player character for a Playing start, and
 * SetInitialGameState, which picks the first game state. Created objects survive level loads, so
 * later loaders find them already present and only reconfigure them.
 */
using UnityEngine;


public class VD_LevelLoader : MonoBehaviour {
	
	public Object [] levelPrefabs;
	public Object inputManagerPrefab;
	public Object gameCameraPrefab;
	public Object paintingsCameraPrefab;
	public Object screenManagerPrefab;
	public Object menuManagerPrefab;
	public Object hudManagerPrefab;
	public Object debugPanelPrefab;
	public Object brushManagerPrefab;
	public Object physicsManagerPrefab;
	public Object textManagerPrefab;
	public Object gameWorldManagerPrefab;
	public Object profileManagerPrefab;
	public Object audioManagerPrefab;
	public Object inAppPurchaseManagerPrefab;
	public Object socialNetworkManagerPrefab;
	public Object addsManagerPrefab;
	public Object bornPrefab;
	public Object babyBornPrefab;
	
	public Object spriteAnimationPumpPrefab;
	
	public Object profilerPrefab;
	
	/// <summary>
	/// Starting state for this scene. SetInitialGameState replaces it when the game world manager
	/// has a next-level starting state queued.
	/// </summary>
	public GameState startingGameState = GameState.MainMenu;
	public CameraMode cameraMode;
	/// <summary>
	/// Character to spawn when the current level flags are Normal; the next two fields serve
	/// Challenge and AfterTutorial. A BabyBorn request falls back to Born once
	/// GameEvent.ClearedLevelWithBabyBornTransform has happened.
	/// </summary>
	public BornType bornType = BornType.Born;
	public BornType bornTypeChallenge = BornType.Born;
	public BornType bornTypeAfterTutorial = BornType.Born;
	/// <summary>
	/// Sent to the menu manager only when the level starts in Playing or Minigame.
	/// </summary>
	public int levelNumber;
	
	public bool isTutorialLevel = false;
	
	public string song;
	public bool forceRestartSong = false;
	
	private VD_InputManager inputManager;
	
	private VD_GameCamera gameCamera;
	private VD_PaintingsCamera paintingsCamera;
	private VD_HudCamera hudCamera;
	private VD_ScreenManager screenManager;
	private VD_MenuManager menuManager;
	private VD_HudManager hudManager;
	private VD_IphoneDebugPanel debugPanel;
	
	private VD_BrushManager brushManager;
	private VD_PhysicsManager physicsManager;
	private VD_TextManager textManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_ProfileManager profileManager;
	private VD_AudioManager audioManager;
	
	private VD_Profiler profiler;
	
	private VD_InAppPurchaseManager inAppPurchaseManager;
	private VD_SocialNetworkManager socialNetworkManager;
	private VD_AddsManager addsManager;
	
	public TerrainColor paintedOnMagentaSpriteColor = TerrainColor.NonTraspasableNonPaintable;
	
	//temperatura
	public LevelTemperature levelTemperature;
	
	//aqui se especifican las conexiones que se rompen en el nivel entre paired paintings
	public VD_Terrain [] levelDisabledTerrainConnectionsA;
	/// <summary>
	/// Passed by ref to the physics manager, so that call may reassign both this field and the A
	/// field on this loader.
	/// </summary>
	public VD_Terrain [] levelDisabledTerrainConnectionsB;
	
	
	
	/// <summary>
	/// Spawned character. It stays null unless the level starts in Playing with Normal, Challenge
	/// or AfterTutorial flags.
	/// </summary>
	private VD_LogicBorn born;
	
	/// <summary>
	/// ORed with the screen manager's default, so it can turn black borders on for this level but
	/// never off.
	/// </summary>
	public bool forceBlackBorders;
	
	//at start will call a screen manager for determining what the current screen is, showing progress bar while initializing etc..
	//everything's initialized here...
	void Start () {

		// Runs on every level load, so these screen and cursor settings are reset each time;
		// SetInitialGameState may lock the cursor again.
		Screen.fullScreen = false;
		Screen.lockCursor = false;
		// With this false, the player stops running while the application is in the background.
		Application.runInBackground = false;
		
		born = null;
		
		// Each prefab is instantiated only when no instance exists yet, and marked
		// DontDestroyOnLoad so it survives later level loads. The remembered bool decides below
		// whether this loader also initializes it.
		bool textManagerToBeInitialized = (FindObjectOfType(typeof(VD_TextManager)) == null);
		if (textManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (textManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool audioManagerToBeInitialized = (FindObjectOfType(typeof(VD_AudioManager)) == null);
		if (audioManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (audioManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool inputManagerToBeInitialized = (FindObjectOfType(typeof(VD_InputManager)) == null);
		if (inputManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (inputManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool inAppPurchaseManagerToBeInitialized = (FindObjectOfType(typeof(VD_InAppPurchaseManager)) == null);
		if (inAppPurchaseManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (inAppPurchaseManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool socialNetworkManagerToBeInitialized = (FindObjectOfType(typeof(VD_SocialNetworkManager)) == null);
		if (socialNetworkManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (socialNetworkManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool addsManagerToBeInitialized = (FindObjectOfType(typeof(VD_AddsManager)) == null);
		if (addsManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (addsManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool gameCameraToBeInitialized = (FindObjectOfType(typeof(VD_GameCamera)) == null);
		if (gameCameraToBeInitialized) {
			DontDestroyOnLoad (Instantiate (gameCameraPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool screenManagerToBeInitialized = (FindObjectOfType(typeof(VD_ScreenManager)) == null);
		if (screenManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (screenManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool hudManagerToBeInitialized = (FindObjectOfType(typeof(VD_HudManager)) == null);
		if (hudManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (hudManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool menuToBeInitialized = (FindObjectOfType(typeof(VD_MenuManager)) == null);
		if (menuToBeInitialized) {
			DontDestroyOnLoad (Instantiate (menuManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool brushManagerToBeInitialized = (FindObjectOfType(typeof(VD_BrushManager)) == null);
		if (brushManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (brushManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool physicsManagerToBeInitialized = (FindObjectOfType(typeof(VD_PhysicsManager)) == null);
		if (physicsManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (physicsManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool profileManagerToBeInitialized = (FindObjectOfType(typeof(VD_ProfileManager)) == null);
		if (profileManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (profileManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool gameWorldManagerToBeInitialized = (FindObjectOfType(typeof(VD_GameWorldManager)) == null);
		if (gameWorldManagerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (gameWorldManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		// The sprite animation pump is only instantiated; this loader never calls Initialize or
		// StartUpdating on it.
		bool spriteAnimationPumpToBeInitialized = (FindObjectOfType(typeof(SpriteAnimationPump)) == null);
		if (spriteAnimationPumpToBeInitialized) {
			DontDestroyOnLoad (Instantiate (spriteAnimationPumpPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool profilerToBeInitialized = (FindObjectOfType(typeof(VD_Profiler)) == null);
		if (profilerToBeInitialized) {
			DontDestroyOnLoad (Instantiate (profilerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		//estas sentencias siempre se comprobaran por si el level loader se carga al principio
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		// Runs on every load, even when the game world manager came from an earlier level, so it
		// always holds the current scene's loader.
		gameWorldManager.SetLevelLoader(this);
		
		//self initialization is here so the wake and start functions of the children managers are called.
		textManager = FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager;
		// All instantiation above finishes before the first Initialize, so every object already
		// exists in the scene by then. Managers carried over from a previous level skip Initialize
		// and keep their state.
		if (textManagerToBeInitialized) textManager.Initialize();
		
		audioManager = FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;
		if (audioManagerToBeInitialized) audioManager.Initialize();

		//we need to initialize first the inputmanager to get the input controller to register later to it the screen manager's events, ad all the ui inputs
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		if (inputManagerToBeInitialized) inputManager.Initialize();
		
		inAppPurchaseManager = FindObjectOfType(typeof(VD_InAppPurchaseManager)) as VD_InAppPurchaseManager;
		if (inAppPurchaseManagerToBeInitialized) inAppPurchaseManager.Initialize();
		
		socialNetworkManager = FindObjectOfType(typeof(VD_SocialNetworkManager)) as VD_SocialNetworkManager;
		if (socialNetworkManagerToBeInitialized) socialNetworkManager.Initialize();

		gameCamera = FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
		// The game camera is initialized here but is not among the StartUpdating calls below.
		if (gameCameraToBeInitialized) gameCamera.Initialize();

		screenManager = FindObjectOfType(typeof(VD_ScreenManager)) as VD_ScreenManager;
		if (screenManagerToBeInitialized) screenManager.Initialize();
		
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		if (hudManagerToBeInitialized) hudManager.Initialize();

		addsManager = FindObjectOfType(typeof(VD_AddsManager)) as VD_AddsManager;
		if (addsManagerToBeInitialized) addsManager.Initialize();
		
		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		if (menuToBeInitialized) menuManager.Initialize();

		brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
		if (brushManagerToBeInitialized) brushManager.Initialize();
		
		physicsManager = FindObjectOfType(typeof(VD_PhysicsManager)) as VD_PhysicsManager;
		if (physicsManagerToBeInitialized) physicsManager.Initialize();
		
		// Already looked up above, so only its Initialize runs here, after physics and before the
		// profile manager.
		if (gameWorldManagerToBeInitialized) gameWorldManager.Initialize();
		
		profileManager = FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
		if (profileManagerToBeInitialized) profileManager.Initialize();
		
		profiler = FindObjectOfType (typeof(VD_Profiler)) as VD_Profiler;
		if (profilerToBeInitialized) profiler.Initialize();
		
		
		// StartUpdating is called on each of these managers on every load, including ones carried
		// over. For a VD_Manager it sets the flag that its Update checks.
		textManager.StartUpdating();
		
		audioManager.StartUpdating();

		inputManager.StartUpdating();
		
		inAppPurchaseManager.StartUpdating();
		
		socialNetworkManager.StartUpdating();
		
		screenManager.StartUpdating();
		
		addsManager.StartUpdating();
		
		hudManager.StartUpdating();
		
		menuManager.StartUpdating();
		
		brushManager.StartUpdating();
		
		physicsManager.StartUpdating();

		profileManager.StartUpdating();
		
		gameWorldManager.StartUpdating();
		
		profiler.StartUpdating();
			
		// Runs again in SetInitialGameState, after usingBlackBorders has been set for this level.
		VD_ConfigurationManager.GetInstance().UpdateResolution();
		
		// Runs after every manager is initialized and started. It reads startingGameState before
		// SetInitialGameState may replace it, so only the inspector value decides whether a
		// character is spawned.
		SetGameWorldManagerStuff();
		
		SetInitialGameState();
	}
	
	/// <summary>
	/// Spawns the requested character at (0, 0, -6.5) from the game world manager's level prefabs
	/// and reports through finalBornType which type was actually made. BabyBorn is honoured only
	/// while GameEvent.ClearedLevelWithBabyBornTransform has not happened; after that event, a
	/// BabyBorn request yields a Born and finalBornType Born. The cast throws InvalidCastException
	/// if the prefab is not a GameObject.
	/// </summary>
	VD_LogicBorn CreateBornObject (BornType bornTypeToCreate, out BornType finalBornType) {
		
		GameObject bornObject = null;
		
		finalBornType = BornType.Born;
		if (bornTypeToCreate == BornType.BabyBorn && !gameWorldManager.EventHappened (GameEvent.ClearedLevelWithBabyBornTransform)) {
			bornObject = (GameObject) Instantiate(gameWorldManager.GetLevelPrefab("BabyBorn"), new Vector3 (0,0,-6.5f), Quaternion.identity);
			finalBornType = BornType.BabyBorn;
		}
		else {
			bornObject = (GameObject) Instantiate(gameWorldManager.GetLevelPrefab("Born"), new Vector3 (0,0,-6.5f), Quaternion.identity);
			finalBornType = BornType.Born;
		}
		
		// GetComponent returns null if the spawned object has no VD_LogicBorn.
		return bornObject.GetComponent<VD_LogicBorn>();
	}
	
	/// <summary>
	/// Passes the tutorial flag on every load. Only when the level starts in Playing does it spawn
	/// the character type configured for the current level flags and register it with the game
	/// world manager.
	/// </summary>
	void SetGameWorldManagerStuff () {
		gameWorldManager.SetIsTutorialLevel (isTutorialLevel);
		
		if (startingGameState == GameState.Playing) {
			BornType finalBornType = BornType.Born;
			
			switch (gameWorldManager.GetCurrentLevelFlags()) {
				case LevelFlags.Normal: born = CreateBornObject(bornType, out finalBornType); break;
				case LevelFlags.Challenge: born = CreateBornObject(bornTypeChallenge, out finalBornType); break;
				case LevelFlags.AfterTutorial: born = CreateBornObject(bornTypeAfterTutorial, out finalBornType); break;
			}
			
			// For a level flag other than the three cases, born stays null as cleared in Start,
			// and SetBorn receives null with BornType.Born.
			gameWorldManager.SetBorn (born, finalBornType);
		}
	}
	
	/// <summary>
	/// Pushes this level's settings to the managers, then selects the first game state. Start
	/// always unlocks the cursor, so the lock follows hideCursor on each load.
	/// </summary>
	void SetInitialGameState () {
		
		// A hidden cursor is locked as well.
		if (gameWorldManager.hideCursor) Screen.lockCursor = true;
		
		screenManager.usingBlackBorders = screenManager.usingBlackBordersDefault || forceBlackBorders;
		
		// Second resolution update, now that usingBlackBorders holds this level's value.
		VD_ConfigurationManager.GetInstance().UpdateResolution();
		
		gameWorldManager.SetCameraMode (cameraMode, false);
		
		gameWorldManager.SetHasPaintedOnMagentaSpriteColor (paintedOnMagentaSpriteColor);
		
		gameWorldManager.SetLevelTemperature (levelTemperature);
		
		physicsManager.SetLevelDisabledTerrainConnections (ref levelDisabledTerrainConnectionsA, ref levelDisabledTerrainConnectionsB);
		
		audioManager.PlaySong(song, true);
		if (forceRestartSong) audioManager.RestartSong();
		
		//lo primero es configurar el estado inicial del juego, pueden surgir varias situaciones para ello
		if (gameWorldManager.HasToSetNextLevelStartingGameState()) {
			// A state queued by the game world manager takes precedence over the inspector value
			// for the rest of this method.
			startingGameState = gameWorldManager.GetNextLevelStartingGameState();
		}
		
		//si es estado inicial es playing (para depuracion)
		if (startingGameState == GameState.Playing || startingGameState == GameState.Minigame) {
			
			// Each branch first sets a matching Loading state and then the target state, so the
			// menu manager passes through a loading state before the requested one.
			menuManager.SetCurrentLevelNumber(levelNumber);
			
			menuManager.SetGameState (GameState.LoadingPlayMode);
			menuManager.SetGameState (startingGameState);
		}
		else if (startingGameState == GameState.CutSceneStoryTelling) {
			menuManager.SetGameState (GameState.LoadingCutSceneStoryTelling);
			menuManager.SetGameState (startingGameState);
		}
		else if (startingGameState == GameState.MainMenu && !profileManager.hasSelectedDefaultLanguage) {
			
			// Before a default language has been chosen, a MainMenu start becomes
			// SelectLanguageFirstTime. This test comes before the general menu branch, so it takes
			// priority over it.
			menuManager.SetGameState (GameState.LoadingMenuMode);
			menuManager.SetGameState (GameState.SelectLanguageFirstTime);
			menuManager.ForceMainMenuInsideVoid ();
		}
		//si es un estado de menu, cargar en modo menu
		else if (menuManager.IsMenuMode (startingGameState)) {
			
			menuManager.SetGameState (GameState.LoadingMenuMode);
			menuManager.SetGameState (startingGameState);
			
			// Only a regular MainMenu start reaches these two calls; the first-language path above
			// uses ForceMainMenuInsideVoid instead.
			if (startingGameState == GameState.MainMenu) {
				menuManager.ForceMainMenuOutSideVoid();
				menuManager.StartingMenuForFirstTime();
			}
		}
		else if (!menuManager.IsMenuMode (startingGameState)) {
			// Any remaining non-menu state loads in play mode, like Playing but without sending
			// the level number.
			menuManager.SetGameState (GameState.LoadingPlayMode);
			menuManager.SetGameState (startingGameState);
		}
	}
}
