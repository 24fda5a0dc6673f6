/*
 * Coordinates one Unity scene of the game world: Initialize finds the other managers, and each
 * Update then runs physics, input, the born's movement and every registered logic object, in that
 * order, gated by pausing, load state and a reset countdown. A level change takes two steps.
 * LoadLevel only records the target. LateUpdate then broadcasts EndLevel and, once the stream is
 * ready, destroys every non-persistent object and starts the async load. InitializeLevel or
 * InitializeMenuMode must then rebuild the particle pools, the logic list and the checkpoint
 * state. Runtime objects go through CreateGameObject and DestroyGameObject so the logic list and
 * the audio manager stay in step with the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VD_GameWorldManager : VD_Manager
{
    /// <summary>
    /// Copied into currentPhysicsFramesToSkip by ResetLevel. Update decrements the count before
    /// testing it, so the default of 2 skips physics on one Update after a reset and runs it on the
    /// next. A value of 1 or less skips none.
    /// </summary>
    public int skipPhysicsFramesAtReset = 2;
    public bool debugging = true;
    public bool isBeta = true;
    /// <summary>
    /// Enables CheckZ, which runs after each level initialization and prints every non-HUD object
    /// whose z is below -9.5.
    /// </summary>
    public bool checkingZ = true;
    public bool allowCheats = true;
    public bool hideCursor = true;
    public int preCreatedPaintParticles = 20;
    public int preCreatedIceParticles = 1;
    public int preCreatedStickedFloorParticles = 1;
    public int preCreatedBounceParticles = 1;
    public int preCreatedStickedParticles = 1;
    public int preCreatedFireParticles = 1;
    public int preCreatedJumpParticles = 1;
    public int preCreatedCursorParticles = 10;
    /// <summary>
    /// Depth forced onto the born when a level initializes, and again when ResetLevel sets its
    /// initial position from the checkpoint.
    /// </summary>
    public float bornZ = -6.5f;
    public string firstLevel = "World00-Level01";
    /// <summary>
    /// IsLastLevel compares the loaded scene name against this value.
    /// </summary>
    public string lastLevel = "World05-LevelVoid";
    // demo mode ///////////////
    public string endDemoCutSceneLevel = "EndDemoCutScene";
    public string startingLevel = "Menu";
    public string addLevel = "AddsScreen";
    public string steamGreenlightLink = "http://steamcommunity.com/sharedfiles/filedetails/?id=92974004";
    public string fullVersionLink = "http://www.fullversion.example";
    /// <summary>
    /// GetBurningColor scales all four channels by a percentage, so 0.5 gives (0.3, 0, 0, 0).
    /// </summary>
    public Color burnColor = new Color(0.6f, 0f, 0f, 0f);
    /// <summary>
    /// Modulus used by GetInitialToughUpdateFrame; it must be positive, because a zero divisor
    /// throws.
    /// </summary>
    public int numberOfToughUpdateFrames = 5;
    /////////// WebPlayer Pirated checker
    public float maxTimeout = 10.0f;
    public string validURLlist = "http://validurls.example/validurls";



    /// <summary>
    /// Null when the scene has no starting checkpoint; the checkpoint getters then fall back to
    /// Vector3.zero and true.
    /// </summary>
    protected VD_LogicCheckPoint currentCheckPoint;
    protected VD_LogicBorn born;
    protected VD_PhysicsManager physicsManager;
    protected VD_ScreenManager screenManager;
    protected VD_MenuManager menuManager;
    protected VD_HudManager hudManager;
    protected VD_BrushManager brushManager;
    protected VD_GameCamera gameCamera;
    protected VD_HudLoading hudLoading;
    protected VD_TextManager textManager;
    protected VD_ProfileManager profileManager;
    protected VD_InputManager inputManager;
    protected VD_AudioManager audioManager;
    protected VD_InAppPurchaseManager inAppPurchaseManager;
    protected VD_HudPalette hudPalette;
    protected VD_LevelLoader levelLoader;	// we need to know wich is the current level loader at each level
    /// <summary>
    /// LoadLevel picks this from the tutorial and challenge state before each load; with debugging
    /// on, Initialize takes it from debuggingLevelFlags instead. CheckLevelFlags deactivates
    /// objects whose disabled list contains it.
    /// </summary>
    private LevelFlags currentLevelFlag;
    private LevelTemperature levelTemperature;

    [NonSerialized]
    public bool isMenuMode; // when in menu mode, no player for the level

    /// <summary>
    /// Counted down once per Update; physics runs only while it is zero or less.
    /// </summary>
    private int currentPhysicsFramesToSkip;
    private bool isPaused;

    public bool isDemo;
    public bool hasMaxDate;
    public int day, month, year; // to expiry a demo version if necessary
    /// <summary>
    /// Built in Initialize from the clamped day, month and year. Update quits the application once
    /// hasMaxDate is set and the clock has passed it.
    /// </summary>
    private DateTime maxDate;

    public LevelFlags debuggingLevelFlags;

    private bool godModeActivated;
    /// <summary>
    /// Set by a fading reset. Update calls ResetLevel as soon as the black loading overlay is
    /// opaque, and ResetLevel clears the flag.
    /// </summary>
    private bool isReturningToLastCheckPoint;
    private bool isBornEnabled;

    /// <summary>
    /// Set by ActivateChangeMode; LateUpdate consumes it through UpdateChangeMode once the white
    /// overlay is opaque.
    /// </summary>
    private bool activateChangeMode;

    public UnityEngine.Object paintElectricityPrefab;

    public UnityEngine.Object[] commonPrefabs;

    // paint particles 
    private List<VD_LogicParticle> paintParticles;	// 20 precreated paint particles
    public UnityEngine.Object iceParticlePrefab;
    private List<VD_LogicParticle> iceParticles;	// 1 precreated ice particles
    private List<VD_LogicParticle> stickedFloorParticles; // 1 precreated sticked floor particle
    public UnityEngine.Object bounceParticlePrefab;
    private List<VD_LogicParticle> bounceParticles;  // 1 precrated bounce particle
    public UnityEngine.Object stickedStartParticlePrefab;
    private List<VD_LogicParticle> stickedParticles; // 1 precreated sticked particle
    public UnityEngine.Object fireParticlePrefab;
    private List<VD_LogicParticle> fireParticles;	// 1 precreated fire particle
    public UnityEngine.Object sparkParticlePrefab;
    private List<VD_LogicParticle> sparkParticles;
    public int preCreatedSparkParticles;
    public UnityEngine.Object jumpParticlePrefab;
    private List<VD_LogicParticle> jumpParticles;  // 1 precraten jump particle
    public UnityEngine.Object cursorParticlePrefab;
    private List<VD_LogicParticle> cursorParticles; // 10 precreated cursor particles


    /// <summary>
    /// Objects that UpdateLogic advances each frame and that Pause and Unpause message.
    /// InitializeAllLogicGameObjects rebuilds it from the scene. CreateGameObject,
    /// DestroyGameObject and SetBornEnabled keep it current between rebuilds, and AddLogicObject
    /// refuses duplicates.
    /// </summary>
    private List<VD_Logic> logicObjects;

    /// <summary>
    /// Set when god mode is enabled. The next Update adds the HudTerrainPainter HUD element and
    /// clears the flag.
    /// </summary>
    private bool addPalette;

    /// <summary>
    /// Set by LoadLevel so that the level change itself runs in the next LateUpdate, not inside the
    /// caller.
    /// </summary>
    private bool loadAnotherLevel;
    private bool changeSongAfterLoadLevel;
    private string loadLevelName;

    private bool challengeModeActivated;

    private int currentLevelNumber;

    private bool isTutorialLevel;

    /// <summary>
    /// Parallel to levelNames: LoadLevel finds a name's index in levelNames and reads the number at
    /// the same index, so both arrays must list levels in the same order.
    /// </summary>
    public int[] levelNumbers;
    public string[] levelNames;

    /// <summary>
    /// Initialize keeps the largest entry as maxDemoLevel; an empty array leaves that at 0.
    /// </summary>
    public int[] demoLevels;
    private int maxDemoLevel;

    private bool hasPaintedOnMagenta;

    /// <summary>
    /// While true, Update only pumps the stream loader and the web-player check, then returns
    /// before any gameplay runs.
    /// </summary>
    private bool isLoadingLevelAsync;
    /// <summary>
    /// Set by the three-argument LoadLevel and cleared by the two-argument one; other code reads it
    /// through HasToSetNextLevelStartingGameState.
    /// </summary>
    private bool setNextLevelStartingGameState;
    private GameState nextLevelStartingGameState;

    /// <summary>
    /// The born's default horizontal speed cap, read when the born is set, so god mode can triple
    /// it and later restore it exactly.
    /// </summary>
    private float initialBornMaxSpeedX;

    private int currentToughUpdateFrame;

    private VD_LogicBackgorundManager backGorundManager;
    private VD_LogicAutoPaintManager autoPaintManager;
    private VD_SpawnerMagentaManager spawnerMagentaManager;

    private VD_GameColors gameColors;

    /// <summary>
    /// Seconds between pulse frames; UpdatePulse raises the pulse flag on the frame where the
    /// accumulated time reaches this value.
    /// </summary>
    public float pulseTime;
    private float currentPulseTime;
    private bool isPulseFrame;

    private VD_Profiler pro;

    private BornType currentBornType;

    private float currentProfileTimePlayed;

    private bool hasPromptedRateApplication;

    private TerrainColor hasPaintedOnMagentaSpriteColor;
    private VD_StreamLoader streamLoader;
    /// <summary>
    /// These three fields track a checkpoint remove-all-paintings effect in progress. While the
    /// flag is set, CheckPaintingStuff asks that checkpoint whether a quad may be painted, and only
    /// an end call with the same id clears the flag.
    /// </summary>
    private bool checkPointIsPerformingRemovingAllPaintings;
    private int checkPointPerformingAllPaintingsId;
    private VD_LogicCheckPoint checkPointPerformingRemoveAllPaintings;
    /// <summary>
    /// Paired with the level number below. HasToDoClearedInChallengeModeAnimation is true only when
    /// the flag is set and the numbers match.
    /// </summary>
    private bool doClearedLevelInChallengeModeAnimation;
    private int clearedLevelInChallengeModeAnimationNumber;
    private bool doLastChallengeModeLevelAnimation;
    /// <summary>
    /// The born object swapped out by the last SetBornType. It is kept disabled so that a swap back
    /// to its type reuses it instead of instantiating the prefab again.
    /// </summary>
    private GameObject reusedBorn;
    private BornType reusedBornType;

    public bool canPause;

    /// <summary>
    /// Quality toggles, all set true by Initialize. Render-to-texture paintings are switched off
    /// again each time a level's objects are initialized.
    /// </summary>
    private bool mRenderToTexturePaintingsActivated;
    private bool mVSyncActivated;
    private bool mAutoQualityActivated;
    private bool mHDTexturesActivated;

    private bool hasToDoUnclockLastLevelAnimation;

    private VD_AutoQualityWatchdog mAutoQualityWatchdog;

    /// <summary>
    /// Created only in a web player build, and Update uses it only under the same check.
    /// </summary>
    private URLChecker urlChecker;

    /// <summary>
    /// Finds the managers by type and the loading and palette HUDs by object name, so all of them
    /// must exist in the scene when this runs. It then derives maxDemoLevel, clamps the expiry
    /// date, creates the empty particle pools and the background, auto-paint and magenta-spawner
    /// sub-managers, and applies the default quality settings.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        physicsManager = FindObjectOfType(typeof(VD_PhysicsManager)) as VD_PhysicsManager;
        screenManager = FindObjectOfType(typeof(VD_ScreenManager)) as VD_ScreenManager;
        hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
        brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
        hudLoading = GameObject.Find("HudLoading").GetComponent(typeof(VD_HudLoading)) as VD_HudLoading;
        gameCamera = FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
        menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
        textManager = FindObjectOfType(typeof(VD_TextManager)) as VD_TextManager;
        profileManager = FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
        inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
        audioManager = FindObjectOfType(typeof(VD_AudioManager)) as VD_AudioManager;
        inAppPurchaseManager = FindObjectOfType(typeof(VD_InAppPurchaseManager)) as VD_InAppPurchaseManager;
        hudPalette = GameObject.Find("HudPalette").GetComponent(typeof(VD_HudPalette)) as VD_HudPalette;

        if (Application.isWebPlayer)
        {
            urlChecker = new URLChecker();
            urlChecker.Initialize(validURLlist, maxTimeout);
        }

        streamLoader = new VD_StreamLoader();
        streamLoader.Initialize();

        maxDemoLevel = 0;
        // Keeps the largest demo level: {101, 103, 102} gives 103, and an empty array gives 0.
        for (int i = 0; i < demoLevels.Length; i++)
        {
            if (maxDemoLevel < demoLevels[i])
            {
                maxDemoLevel = demoLevels[i];
            }
        }

        // Clamps year to at least 1, month to 1..12 and day to 1..31 before building maxDate; for
        // example, month 0 becomes 1 and day 40 becomes 31.
        if (year <= 0)
        {
            year = 1;
        }
        if (month <= 0)
        {
            month = 1;
        }
        else if (month > 12)
        {
            month = 12;
        }
        if (day <= 0)
        {
            day = 1;
        }
        else if (day > 31)
        {
            day = 31;
        }
        maxDate = new DateTime(year, month, day);

        doClearedLevelInChallengeModeAnimation = false;
        doLastChallengeModeLevelAnimation = false;

        isBornEnabled = true;

        isLoadingLevelAsync = false;

        hasPaintedOnMagentaSpriteColor = TerrainColor.NonTraspasableNonPaintable;

        gameColors = this.GetComponentInChildren<VD_GameColors>();

        currentBornType = BornType.Born;

        logicObjects = new List<VD_Logic>();
        logicObjects.Clear();

        if (debugging)
        {
            // With debugging on, the first level flag comes from the inspector's
            // debuggingLevelFlags.
            currentLevelFlag = debuggingLevelFlags;
        }

        checkPointIsPerformingRemovingAllPaintings = false;

        SetChallengeModeActivated(false);

        currentProfileTimePlayed = 0;

        hasPromptedRateApplication = false;

        setNextLevelStartingGameState = false;

        isReturningToLastCheckPoint = false;

        addPalette = false;

        isPaused = false;

        iceParticles = new List<VD_LogicParticle>();
        stickedFloorParticles = new List<VD_LogicParticle>();
        bounceParticles = new List<VD_LogicParticle>();
        stickedParticles = new List<VD_LogicParticle>();
        fireParticles = new List<VD_LogicParticle>();
        sparkParticles = new List<VD_LogicParticle>();
        paintParticles = new List<VD_LogicParticle>();
        jumpParticles = new List<VD_LogicParticle>();
        cursorParticles = new List<VD_LogicParticle>();

        backGorundManager = new VD_LogicBackgorundManager();
        backGorundManager.Initialize(brushManager, this, physicsManager, gameCamera, screenManager);

        autoPaintManager = new VD_LogicAutoPaintManager();
        autoPaintManager.Initialize(brushManager, gameCamera, this, screenManager);

        spawnerMagentaManager = new VD_SpawnerMagentaManager();

        spawnerMagentaManager.Initialize();

        currentToughUpdateFrame = 0;

        // set Quality Mode /////////////////////////

        mRenderToTexturePaintingsActivated = true;
        mVSyncActivated = true;
        mAutoQualityActivated = true;
        mHDTexturesActivated = true;

        // With HD textures and vsync both on, this selects quality level 0 and a 2048 render
        // texture.
        UpdateQualityMode();
        UpdateRTTSize();

        mAutoQualityWatchdog = new VD_AutoQualityWatchdog(this, gameCamera);

        SetHasToDoUnclockLastLevelAnimation(false);
    }

    /// <summary>
    /// Linear search that is true only for exact members of demoLevels. CheckIfDemoEnded, by
    /// contrast, compares against the highest entry.
    /// </summary>
    public bool IsDemoLevel(int level)
    {
        for (int i = 0; i < demoLevels.Length; i++)
        {
            if (demoLevels[i] == level)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasNotStartedGame()
    {
        // True when the selected profile slot is empty or its stored level is 0.
        return profileManager.IsProfileEmpty(profileManager.GetSelectedProfileNumber()) || profileManager.GetProfileLevel(profileManager.GetSelectedProfileNumber()) == 0;
    }

    public string GetLink(WebLinks link)
    {
        switch (link)
        {
            case WebLinks.FullVersion:
                return fullVersionLink;
            case WebLinks.SteamGreenlight:
                return steamGreenlightLink;
            // Any other link value falls back to the full version link.
            default:
                return fullVersionLink;
        }
    }

    /// <summary>
    /// In a web player running in a Windows or OS X browser, the link opens in a new browser tab
    /// through a JavaScript window.open call; everywhere else Application.OpenURL is used.
    /// </summary>
    public void OpenURL(WebLinks link)
    {
        if (Application.isWebPlayer)
        {
            if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                // Backslashes are doubled before quotes are escaped, so the link stays a single
                // JavaScript string literal; for example, it's becomes it\'s. Escaping quotes
                // first would double the backslash just added in front of each quote.
                string url = "window.open('" + GetLink(link).Replace("\\", "\\\\").Replace("'", "\\'") + "','_blank')";
                Application.ExternalEval(url);
            }
            else
            {
                Application.OpenURL(GetLink(link));
            }
        }
        else
        {
            Application.OpenURL(GetLink(link));
        }
    }


    public bool HasToDoUnclockLastLevelAnimation()
    {
        return hasToDoUnclockLastLevelAnimation;
    }


    public void SetHasToDoUnclockLastLevelAnimation(bool activate)
    {
        hasToDoUnclockLastLevelAnimation = activate;
    }

    public Orientation GetOrientation()
    {
        return gameCamera.GetOrientation();
    }

    public bool IsWideScreen()
    {
        return true;
    }

    /// <summary>
    /// Records which checkpoint's remove-all-paintings effect is active, so that CheckPaintingStuff
    /// can defer to it.
    /// </summary>
    public void StartPerformingCheckPointRemoveAllPaintings(int checkPointId, VD_LogicCheckPoint checkpoint)
    {
        checkPointIsPerformingRemovingAllPaintings = true;
        checkPointPerformingAllPaintingsId = checkPointId;
        checkPointPerformingRemoveAllPaintings = checkpoint;
    }

    public void EndPerformingCheckPointRemoveAllPaintings(int checkPointId)
    {
        // A call with a different checkpoint id leaves the effect running.
        if (checkPointId == checkPointPerformingAllPaintingsId)
        {
            checkPointIsPerformingRemovingAllPaintings = false;
        }
    }

    public bool DoLastChallengeModeLevelAnimation()
    {
        // True only while the last-level animation is pending and no cleared-level animation is
        // running.
        return doLastChallengeModeLevelAnimation && !doClearedLevelInChallengeModeAnimation;
    }

    public void SetHasDoneLastChallengeModeLevelAnimation()
    {
        doLastChallengeModeLevelAnimation = false;
    }

    public bool IsPerformingCheckPointRemoveAllPaintings()
    {
        return checkPointIsPerformingRemovingAllPaintings;
    }

    public void SetHasPaintedOnMagentaSpriteColor(TerrainColor spriteColor)
    {
        hasPaintedOnMagentaSpriteColor = spriteColor;
    }

    public bool IsBornEnabled()
    {
        return isBornEnabled;
    }

    public TerrainColor GetHasPaintedOnMagentaSpriteColor()
    {
        return hasPaintedOnMagentaSpriteColor;
    }

    public Color GetBornAuraColor(TerrainColor color)
    {
        // The world number is the level number's hundreds, so level 305 is world 3.
        int worldNumber = currentLevelNumber / 100;

        return gameColors.GetBornAuraColor(worldNumber, color);
    }

    public Color GetWorldAssetColor()
    {
        int worldNumber = currentLevelNumber / 100;

        return gameColors.GetAssetColor(worldNumber);
    }

    public Color GetAssetColor(TerrainColor color)
    {
        return gameColors.GetAssetColor(color);
    }

    public void RepaintMarkedAutoPaints(VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad)
    {
        autoPaintManager.RepaintMarkedAutoPaints(terrain, ref totalRemovedPaintQuad);
    }

    public void OnScreenChange(VD_Screen newScreen)
    {
        backGorundManager.RemovePossiblePaintings(newScreen);
    }

    /// <summary>
    /// Applies up to three vetoes in order and stops at the first refusal. First come backgrounds,
    /// skipped for Black or when ignoreBackgorunds is set. Next come auto paints, which may also
    /// write spritePaintingColor. Last is an active checkpoint remove-all-paintings effect. The
    /// method returns true only when none of them refuses.
    /// </summary>
    public bool CheckPaintingStuff(TerrainColor paintingColor, VD_Quad paintQuad, bool ignoreAutoPaints, ref TerrainColor spritePaintingColor, bool ignoreBackgorunds)
    {
        bool canPaint = true;

        if (!ignoreBackgorunds && paintingColor != TerrainColor.Black)
        {
            // A true result from the background check refuses the paint.
            if (backGorundManager.CheckBackgorunds(paintingColor, paintQuad))
            {
                canPaint = false;
            }
        }

        if (canPaint && !ignoreAutoPaints)
        {
            canPaint = autoPaintManager.CheckAutoPaints(paintingColor, paintQuad, ref spritePaintingColor);
        }

        if (canPaint && checkPointIsPerformingRemovingAllPaintings)
        {
            canPaint = checkPointPerformingRemoveAllPaintings.CanPaintQuadWhenRemovingAllPaintings(paintQuad);
        }

        return canPaint;
    }

    public BornType GetBornType()
    {
        return currentBornType;
    }

    public void DoClearedLevelInChallengeModeAnimation(int levelNumber)
    {
        doClearedLevelInChallengeModeAnimation = true;
        clearedLevelInChallengeModeAnimationNumber = levelNumber;
    }

    public void DoneClearedLevelInChallengeModeAnimation()
    {
        doClearedLevelInChallengeModeAnimation = false;
    }

    public bool IsDoingClearedLevelInChallengeModeAnimation()
    {
        return doClearedLevelInChallengeModeAnimation;
    }

    public bool HasToDoClearedInChallengeModeAnimation(int levelNumber)
    {
        return doClearedLevelInChallengeModeAnimation && clearedLevelInChallengeModeAnimationNumber == levelNumber;
    }

    /// <summary>
    /// Sends Initialize to the new born and records its default horizontal speed cap. It then
    /// reapplies the current god mode, so the new born gets the same speed and collision settings.
    /// Passing null sets the recorded cap to 0.
    /// </summary>
    public void SetBorn(VD_LogicBorn b, BornType bornType)
    {
        born = b;
        currentBornType = bornType;

        if (born != null)
        {
            born.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);

            initialBornMaxSpeedX = born.GetBornPhysics().maxVelocityDefault.x;
        }
        else
        {
            initialBornMaxSpeedX = 0;
        }

        SetGodMode(godModeActivated);
    }

    public void SetBornType(BornType bornType)
    {
        SetBornType(bornType, null);
    }

    public void SetReusedBorn(GameObject reusedBornGameObject, BornType reusedBornTypeParam)
    {
        reusedBorn = reusedBornGameObject;
        reusedBornType = reusedBornTypeParam;
    }

    /// <summary>
    /// Swaps the active born for one of another type and moves the old born's position, grounding
    /// and aura position to the new one. For example, going from Born to BabyBorn instantiates a
    /// BabyBorn and keeps the Born for reuse. Going back to Born then reuses that Born object and
    /// keeps the BabyBorn.
    /// </summary>
    public void SetBornType(BornType bornType, GameObject newBornGameObject)
    {
        if (currentBornType == bornType)
        {
            return;
        }

        // Once a level has been cleared with the BabyBorn transform, requests to become BabyBorn
        // are ignored.
        if (bornType == BornType.BabyBorn && EventHappened(GameEvent.ClearedLevelWithBabyBornTransform))
        {
            return;
        }

        VD_LogicBorn oldBorn = GetBorn();
        BornType oldBornType = GetBornType();
        // The new type is recorded before anything is swapped, so GetBornType already reports it
        // while the rest of this method runs.
        currentBornType = bornType;

        if (born != null)
        {
            SetBornEnabled(false);
        }

        VD_LogicBorn oldLogicBorn = born;

        if (newBornGameObject == null)
        {
            // The cached born is reused only when its type matches. It is moved to the old born's
            // transform and reset across its whole tree.
            if (reusedBorn != null && reusedBornType == bornType)
            {
                RecycleGameObject(reusedBorn, oldLogicBorn.transform.position, oldLogicBorn.transform.rotation);
                newBornGameObject = reusedBorn;
            }
            else
            {
                // The prefab is looked up by the enum value's name, in the level prefabs first and
                // then in the common prefabs.
                newBornGameObject = CreateGameObject(GetLevelPrefab(bornType.ToString()), Vector3.zero, Quaternion.identity);
            }
        }

        born = newBornGameObject.GetComponent<VD_LogicBorn>();
        SetBornEnabled(true, born);
        born.GetBornPhysics().Enable();
        physicsManager.AddPhysicsObject(born.GetBornPhysics());

        // The old born hands over its state, leaves the physics manager, is disabled, and becomes
        // the cached reusable born for its type.
        if (oldLogicBorn != null)
        {
            audioManager.RemoveGameObjectFx(oldLogicBorn.gameObject);
            born.GetBornPhysics().SetPositionWithoutDetectingCollisions(oldLogicBorn.GetBornPhysics().GetPosition());
            born.GetBornPhysics().SetGrounded(true);
            born.GetAura().transform.position = oldLogicBorn.GetAura().transform.position;
            born.Reset();
            physicsManager.RemovePhysicsObjectFromManager(oldLogicBorn.GetBornPhysics());
            SetBornEnabled(false, oldLogicBorn);
            SetReusedBorn(oldBorn.gameObject, oldBornType);
        }
    }

    public void SetAllAutoPaintsFlashing(bool flashing)
    {
        autoPaintManager.SetAllAutoPaintsFlashing(flashing);
    }

    public bool HasActivatedBackGorundsLastFrame()
    {
        return backGorundManager.HasActivatedBackGorundsLastFrame();
    }

    /// <summary>
    /// Hands out staggered start frames: with 5 frames, successive calls return 1, 2, 3, 4, 0, 1
    /// and so on.
    /// </summary>
    public int GetInitialToughUpdateFrame()
    {
        currentToughUpdateFrame++;
        currentToughUpdateFrame = currentToughUpdateFrame % numberOfToughUpdateFrames;
        return currentToughUpdateFrame;
    }

    public string GetFirstLevel()
    {
        return firstLevel;
    }

    public bool HasToSetNextLevelStartingGameState()
    {
        return setNextLevelStartingGameState;
    }

    public Color GetBurningColor(float perc)
    {
        return perc * burnColor;
    }

    public GameState GetNextLevelStartingGameState()
    {
        return nextLevelStartingGameState;
    }

    public void LoadLevel(string level, bool changeSong, GameState startingGameState)
    {
        // The two-argument overload runs first; it clears the flag and may replace the level name
        // with the end-of-demo scene.
        LoadLevel(level, changeSong);

        nextLevelStartingGameState = startingGameState;
        // A level swapped for the end of the demo keeps its own starting state.
        setNextLevelStartingGameState = loadLevelName == level;
    }

    public CameraMode GetCameraMode()
    {
        return gameCamera.GetCameraMode();
    }

    public string GetLoadedLevelName()
    {
        return loadLevelName;
    }

    /// <summary>
    /// Returns -1 when there is no screen manager.
    /// </summary>
    public int GetCurrentScreenNumber()
    {
        if (screenManager != null)
        {
            return screenManager.GetCurrentScreenNumber();
        }

        return -1;
    }

    /// <summary>
    /// Only schedules the load; the next LateUpdate performs it. The level flag is chosen from the
    /// state at call time, and the tutorial flag takes precedence over challenge mode.
    /// </summary>
    public void LoadLevel(string level, bool changeSong)
    {
        // In a demo, a level past the last demo level loads the end-of-demo scene instead.
        int levelIndex = Array.IndexOf(levelNames, level);
        // A name missing from levelNames gives index -1 and is never replaced.
        if (levelIndex >= 0 && CheckIfDemoEnded(levelNumbers[levelIndex]))
        {
            level = endDemoCutSceneLevel;
        }

        setNextLevelStartingGameState = false;

        loadAnotherLevel = true;
        loadLevelName = level;
        streamLoader.SetNextLevelToLoad(level);
        changeSongAfterLoadLevel = changeSong;

        if (IsTutorialLevel())
        {
            currentLevelFlag = LevelFlags.AfterTutorial;
        }
        else if (IsChallengeModeActivated())
        {
            currentLevelFlag = LevelFlags.Challenge;
        }
        else
        {
            currentLevelFlag = LevelFlags.Normal;
        }
    }

    /// <summary>
    /// Wraps around: from screen 4 of 5 screens it goes back to screen 0.
    /// </summary>
    public void TeleportToNextScreen()
    {
        TeleportToScreen((GetCurrentScreenNumber() + 1) % screenManager.levelScreens.Count);
    }

    /// <summary>
    /// An unknown id changes nothing. Otherwise auto-move stops, the born is placed at the screen's
    /// camera center without collision detection, and the camera snaps there.
    /// </summary>
    public void TeleportToScreen(int id)
    {
        VD_Screen s = screenManager.GetScreen(id);
        if (s != null)
        {
            born.SetAutoMove(false, MoveDirection.Stop);
            born.GetBornPhysics().SetPositionWithoutDetectingCollisions(s.GetCameraCenter());
            gameCamera.ForceCameraPos(s.GetCameraCenter());
        }
    }

    public void SetIsTutorialLevel(bool isTutorial)
    {
        isTutorialLevel = isTutorial;
    }

    public bool IsTutorialLevel()
    {
        return isTutorialLevel;
    }

    public void SetLevelTemperature(LevelTemperature temperature)
    {
        levelTemperature = temperature;
    }

    public LevelTemperature GetLevelTemperature()
    {
        return levelTemperature;
    }

    public void SetChallengeModeActivated(bool activated)
    {
        challengeModeActivated = activated;
    }

    public void SetTimePlayed(float timePlayed)
    {
        currentProfileTimePlayed = timePlayed;
    }

    public float GetTimePlayed()
    {
        return currentProfileTimePlayed;
    }

    public void SetHasPromptedRateApplication(bool hasPrompted)
    {
        hasPromptedRateApplication = hasPrompted;
    }

    public bool GetHasPromptedRateApplication()
    {
        return hasPromptedRateApplication;
    }

    public bool IsChallengeModeActivated()
    {
        return challengeModeActivated;
    }

    public bool IsLastLevel()
    {
        // True when the loaded scene's name compares equal to lastLevel.
        return Application.loadedLevelName.CompareTo(lastLevel) == 0;
    }

    /// <summary>
    /// Enabling triples the born's default horizontal speed cap from the value saved by SetBorn, so
    /// 4 becomes 12, and makes the born ignore object collisions. Disabling restores both. Enabling
    /// also queues the palette HUD for the next Update. Without a born, only the flag and the
    /// palette request change.
    /// </summary>
    public void SetGodMode(bool activated)
    {
        godModeActivated = activated;

        if (godModeActivated)
        {
            addPalette = true;

            if (born != null)
            {
                born.GetBornPhysics().maxVelocityDefault.x = initialBornMaxSpeedX * 3;
                born.SetIgnoreObjectCollisions(true);
            }
        }
        else
        {
            if (born != null)
            {
                born.GetBornPhysics().maxVelocityDefault.x = initialBornMaxSpeedX;
                born.SetIgnoreObjectCollisions(false);
            }
        }
    }

    public bool IsGodModeActivated()
    {
        return godModeActivated;
    }

    public bool IsFxPlaying(string fXName, GameObject gameObjectWhereFxComesFrom)
    {
        return audioManager.IsFxPlaying(fXName, gameObjectWhereFxComesFrom);
    }

    public void PreventFxFromPausing(string fxname, GameObject gameObjectWhereFxComesFrom)
    {
        audioManager.PreventFxFromPausing(fxname, gameObjectWhereFxComesFrom);
    }

    public void PlayFx(string fXName, GameObject gameObjectWhereFxComesFrom)
    {
        audioManager.PlayFx(fXName, gameObjectWhereFxComesFrom, false);
    }

    public void PlayFx(string fXName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition)
    {
        audioManager.PlayFx(fXName, gameObjectWhereFxComesFrom, ignorePosition);
    }

    public void PlayFx(string fXName, GameObject gameObjectWhereFxComesFrom, bool ignorePosition, bool fadeIn)
    {
        audioManager.PlayFx(fXName, gameObjectWhereFxComesFrom, ignorePosition, fadeIn);
    }

    public void StopFx(string fXName, GameObject gameObjectWhereFxComesFrom)
    {
        audioManager.StopFx(fXName, gameObjectWhereFxComesFrom);
    }

    public void StopFx(string fXName, GameObject gameObjectWhereFxComesFrom, bool fadeOut)
    {
        audioManager.StopFx(fXName, gameObjectWhereFxComesFrom, fadeOut);
    }

    public TerrainColor GetWorldColor()
    {
        TerrainColor color;

        // The hundreds of the level number pick the color: 250 gives Green, 450 gives Red, and 0
        // or anything above 5 hundreds, such as 650, gives Black.
        switch (currentLevelNumber / 100)
        {
            case 0:
            default:
                color = TerrainColor.Black;
                break;
            case 1:
                color = TerrainColor.Blue;
                break;
            case 2:
                color = TerrainColor.Green;
                break;
            case 3:
                color = TerrainColor.Brown;
                break;
            case 4:
                color = TerrainColor.Red;
                break;
            case 5:
                color = TerrainColor.Yellow;
                break;
        }

        return color;
    }

    /// <summary>
    /// Returns the first inactive pooled particle's object, or null when every one is active or the
    /// list is empty.
    /// </summary>
    private GameObject FindEmptySlot(ref List<VD_LogicParticle> particleList)
    {
        for (int i = 0; i < particleList.Count; i++)
        {
            if (!particleList[i].IsActive())
            {
                return particleList[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Moves and turns an existing object, then runs the reset messages over its whole tree as if
    /// it had just been spawned.
    /// </summary>
    public void RecycleGameObject(GameObject go, Vector3 position, Quaternion rotation)
    {
        go.transform.position = position;
        go.transform.rotation = rotation;

        SendMessageReset(go);
    }

    /// <summary>
    /// Depth first: every child gets its PreReset, Reset and LateReset before the parent gets any
    /// of them. ResetLevel works differently, sending each phase to the whole scene before the next
    /// phase starts.
    /// </summary>
    public void SendMessageReset(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SendMessageReset(go.transform.GetChild(i).gameObject);
        }

        go.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Initialize also reaches children before their parent.
    /// </summary>
    public void SendMessageInitialize(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SendMessageInitialize(go.transform.GetChild(i).gameObject);
        }

        go.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Takes an inactive particle from the pool, or instantiates the prefab and adds it to the pool
    /// when none is free, so a pool grows but only ClearParticles empties it. It then starts the
    /// particle, clamps the scale, resizes the sprite from its current size and shifts it according
    /// to the anchor.
    /// </summary>
    private VD_LogicParticle FindEmptyParticleSlotOrCreateNewParticle(ref List<VD_LogicParticle> particleList, UnityEngine.Object particlePrefab, TextAnchor particleAnchor, Vector3 position, Quaternion rotation, float scale, String particleAnimation)
    {
        GameObject go = null;
        VD_LogicParticle particle = null;
        go = FindEmptySlot(ref particleList);
        if (go == null)
        {
            go = CreateGameObject(particlePrefab, position, rotation); // when not enough particles in slot, create a new particle 
            particle = go.GetComponent<VD_LogicParticle>();
            particleList.Add(particle);
        }
        else if (go != null)
        {
            RecycleGameObject(go, position, rotation);
            particle = go.GetComponent<VD_LogicParticle>();
            particle.transform.rotation = rotation;
        }

        if (particle != null)
        {
            // An empty animation name keeps whatever animation the particle already has.
            if (particleAnimation.CompareTo(String.Empty) != 0)
            {
                particle.particleAnimation = particleAnimation;
            }

            particle.StartParticle();

            // A maxScale of 0 or less means no upper bound, while the lower bound always applies;
            // with minScale 0.5, a requested scale of 0 becomes 0.5.
            if (particle.maxScale > 0f && scale > particle.maxScale)
            {
                scale = particle.maxScale;
            }
            else if (scale < particle.minScale)
            {
                scale = particle.minScale;
            }

            // Keeps the sprite's width-to-height ratio. For example, height 2 and width 4 give a
            // ratio of 2, and at scale 0.5 the height becomes 1 and the width 2. A zero height
            // gives ratio 0 and therefore zero width.
            float widthProportionToHeight;
            PackedSprite ps = go.GetComponent<PackedSprite>();
            if (ps.height != 0)
            {
                widthProportionToHeight = ps.width / ps.height;
            }
            else
            {
                widthProportionToHeight = 0;
            }

            ps.height = ps.height * scale;
            ps.width = widthProportionToHeight * ps.height;

            // Shifts by half the scaled size along the anchor's sides: LowerLeft with width 2 and
            // height 1 moves the object by (-1, -0.5), and MiddleCenter leaves it where it is.
            switch (particleAnchor)
            {
                case TextAnchor.LowerCenter:
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y - ps.height / 2, go.transform.position.z);
                    break;
                case TextAnchor.LowerLeft:
                    go.transform.position = new Vector3(go.transform.position.x - ps.width / 2, go.transform.position.y - ps.height / 2, go.transform.position.z);
                    break;
                case TextAnchor.LowerRight:
                    go.transform.position = new Vector3(go.transform.position.x + ps.width / 2, go.transform.position.y - ps.height / 2, go.transform.position.z);
                    break;
                case TextAnchor.MiddleCenter:
                    break;
                case TextAnchor.MiddleLeft:
                    go.transform.position = new Vector3(go.transform.position.x - ps.width / 2, go.transform.position.y, go.transform.position.z);
                    break;
                case TextAnchor.MiddleRight:
                    go.transform.position = new Vector3(go.transform.position.x + ps.width / 2, go.transform.position.y, go.transform.position.z);
                    break;
                case TextAnchor.UpperCenter:
                    go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y + ps.height / 2, go.transform.position.z);
                    break;
                case TextAnchor.UpperLeft:
                    go.transform.position = new Vector3(go.transform.position.x - ps.width / 2, go.transform.position.y + ps.height / 2, go.transform.position.z);
                    break;
                case TextAnchor.UpperRight:
                    go.transform.position = new Vector3(go.transform.position.x + ps.width / 2, go.transform.position.y + ps.height / 2, go.transform.position.z);
                    break;
            }
        }

        return particle;
    }

    public VD_LogicParticle InitParticle(ParticleType type, TextAnchor particleAnchor, Vector3 position, Quaternion rotation, float scale)
    {
        return InitParticle(type, particleAnchor, position, rotation, scale, String.Empty);
    }

    /// <summary>
    /// Each type has its own pool and prefab, and the paint and sticked-floor prefabs come from the
    /// brush manager. An unknown type prints a message and returns null.
    /// </summary>
    public VD_LogicParticle InitParticle(ParticleType type, TextAnchor particleAnchor, Vector3 position, Quaternion rotation, float scale, String particleAnimation)
    {
        VD_LogicParticle particle = null;
        switch (type)
        {
            case ParticleType.Ice:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref iceParticles, iceParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.StickedFloor:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref stickedFloorParticles, brushManager.GetStickedFloorParticlePrefab(), particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Bounce:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref bounceParticles, bounceParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Paint:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref paintParticles, brushManager.GetPaintParticlePrefab(), particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Sticked:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref stickedParticles, stickedStartParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Fire:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref fireParticles, fireParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Spark:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref sparkParticles, sparkParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.JumpStart:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref jumpParticles, jumpParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            case ParticleType.Cursor:
                particle = FindEmptyParticleSlotOrCreateNewParticle(ref cursorParticles, cursorParticlePrefab, particleAnchor, position, rotation, scale, particleAnimation);
                break;
            default:
                print("Particle " + type + " not recognized");
                break;
        }

        return particle;
    }

    /// <summary>
    /// Stamps every active checkpoint with the current born type and camera mode. It then returns
    /// the first checkpoint flagged as starting, in FindObjectsOfType order, or null when none is
    /// flagged.
    /// </summary>
    public VD_LogicCheckPoint FindStartingCheckPoint()
    {
        System.Object[] checkPoints = FindObjectsOfType(typeof(VD_LogicCheckPoint));
        foreach (System.Object o in checkPoints)
        {
            VD_LogicCheckPoint check = (VD_LogicCheckPoint)o;
            check.SetBornTypeWhenSaved(currentBornType);
            check.SetCameraModeWhenSaved(gameCamera.GetCameraMode());
        }

        foreach (System.Object o in checkPoints)
        {
            VD_LogicCheckPoint check = (VD_LogicCheckPoint)o;
            if (check.startingCheckPoint)
            {
                return check;
            }
        }

        return null;
    }

    public void FinishAllCursorParticles()
    {
        // Finishes every pooled cursor particle, whether active or not.
        for (int i = 0; i < cursorParticles.Count; i++)
        {
            cursorParticles[i].FinishParticle();
        }
    }

    public GameObject CreateGameObject(UnityEngine.Object prefab)
    {
        return CreateGameObject(prefab, Vector3.zero, Quaternion.identity);
    }

    public GameObject CreateGameObject(UnityEngine.Object prefab, Vector3 pos)
    {
        return CreateGameObject(prefab, pos, Quaternion.identity);
    }

    /// <summary>
    /// Registers the object and each descendant with the audio manager, and adds the logic list
    /// entry where one exists. Before canStartUpdating is set nothing is registered; such objects
    /// are picked up later when InitializeAllLogicGameObjects scans the scene.
    /// </summary>
    private void AddGameWorldManagerStuff(GameObject go)
    {
        if (canStartUpdating)
        {
            audioManager.AddGameObjectVoice(go);
            audioManager.AddGameObjectFx(go);

            VD_Logic logic = go.GetComponent<VD_Logic>();

            if (logic != null)
            {
                AddLogicObject(logic);
            }

            for (int i = 0; i < go.transform.childCount; i++)
            {
                AddGameWorldManagerStuff(go.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Instantiates the prefab and turns shadows off on the root renderer only. It then runs
    /// Initialize and the three reset phases over the whole tree and registers it, so UpdateLogic
    /// and the audio manager see the new object.
    /// </summary>
    public GameObject CreateGameObject(UnityEngine.Object prefab, Vector3 pos, Quaternion rot)
    {
        GameObject go;

        go = (GameObject)GameObject.Instantiate(prefab, pos, rot);

        if (go.renderer != null)
        {
            go.renderer.castShadows = false;
            go.renderer.receiveShadows = false;
        }

        SendMessageInitialize(go);
        SendMessageReset(go);

        AddGameWorldManagerStuff(go);

        return go;
    }

    /// <summary>
    /// Works children first, taking each object out of physics, the logic list and audio before
    /// destroying it; null is ignored. With immediate set, DestroyImmediate removes the object at
    /// once; otherwise Destroy removes it at the end of the frame.
    /// </summary>
    public void DestroyGameObject(GameObject go, bool immediate)
    {
        if (go != null)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                DestroyGameObject(go.transform.GetChild(i).gameObject, immediate);
            }

            physicsManager.RemovePhysicsObjectFromManager(go.GetComponent<VD_Physics>());
            RemoveLogicObject(go.GetComponent<VD_Logic>());
            audioManager.RemoveGameObjectFx(go);
            audioManager.RemoveGameObjectVoice(go);

            if (immediate)
            {
                DestroyImmediate(go);
            }
            else
            {
                Destroy(go);
            }
        }
    }

    /// <summary>
    /// Clears active on the object and then on each descendant.
    /// </summary>
    private void DisactivateGameObject(GameObject go)
    {
        go.active = false;
        for (int i = 0; i < go.transform.GetChildCount(); i++)
        {
            DisactivateGameObject(go.transform.GetChild(i).gameObject);
        }
    }

    public LevelFlags GetCurrentLevelFlags()
    {
        return currentLevelFlag;
    }

    /// <summary>
    /// Deactivates each flagged object in three cases: its disabled list holds the current level
    /// flag, an event in disabledUnlessEventHappened has not happened, or an event in
    /// disabledIfEventHappened has. Checking stops at the first match. FindObjectsOfType returns
    /// only active objects, so objects that are already inactive are not examined.
    /// </summary>
    public void CheckLevelFlags()
    {
        int i;
        bool currentFlagDisables;
        VD_GameObjectLevelFlags aux;
        System.Object[] gameObjects;

        gameObjects = FindObjectsOfType(typeof(VD_GameObjectLevelFlags));

        foreach (System.Object o in gameObjects)
        {
            aux = (VD_GameObjectLevelFlags)o;
            currentFlagDisables = false;
            i = 0;
            while (i < aux.disabledLevelFlags.Length && !currentFlagDisables)
            {
                if (aux.disabledLevelFlags[i] == currentLevelFlag)
                {
                    currentFlagDisables = true;
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < aux.disabledUnlessEventHappened.Length && !currentFlagDisables)
            {
                if (!EventHappened(aux.disabledUnlessEventHappened[i]))
                {
                    currentFlagDisables = true;
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < aux.disabledIfEventHappened.Length && !currentFlagDisables)
            {
                if (EventHappened(aux.disabledIfEventHappened[i]))
                {
                    currentFlagDisables = true;
                }
                else
                {
                    i++;
                }
            }

            if (currentFlagDisables)
            {
                DisactivateGameObject(aux.gameObject);
            }
        }
    }

    /// <summary>
    /// Drops the pool references without finishing or destroying the particles.
    /// </summary>
    private void ClearParticles()
    {
        iceParticles.Clear();
        stickedFloorParticles.Clear();
        bounceParticles.Clear();
        paintParticles.Clear();
        stickedParticles.Clear();
        fireParticles.Clear();
        sparkParticles.Clear();
        jumpParticles.Clear();
        cursorParticles.Clear();
    }

    /// <summary>
    /// Refills every pool with the configured counts while FX playback is muted, so pre-creating
    /// particles plays no sound.
    /// </summary>
    private void InitializeLevelParticles()
    {
        int i;
        VD_LogicParticle aux;
        List<VD_LogicParticle> preCreatedParticles = new List<VD_LogicParticle>();

        audioManager.DisablePlayFX();

        ClearParticles();

        // precreate paint particles from the beginning to avoid the "all empty paint particle slots" problem
        for (i = 0; i < preCreatedIceParticles; i++)
        {
            // A requested scale of 0 is raised to the particle's minScale by the clamp.
            aux = InitParticle(ParticleType.Ice, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedStickedFloorParticles; i++)
        {
            aux = InitParticle(ParticleType.StickedFloor, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedBounceParticles; i++)
        {
            aux = InitParticle(ParticleType.Bounce, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedPaintParticles; i++)
        {
            // Pre-created paint particles use the "Black" animation.
            aux = InitParticle(ParticleType.Paint, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f, "Black");
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedStickedParticles; i++)
        {
            aux = InitParticle(ParticleType.Sticked, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedFireParticles; i++)
        {
            aux = InitParticle(ParticleType.Fire, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedSparkParticles; i++)
        {
            aux = InitParticle(ParticleType.Spark, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedJumpParticles; i++)
        {
            aux = InitParticle(ParticleType.JumpStart, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        for (i = 0; i < preCreatedCursorParticles; i++)
        {
            aux = InitParticle(ParticleType.Cursor, TextAnchor.MiddleLeft, Vector3.zero, Quaternion.identity, 0f);
            preCreatedParticles.Add(aux);
        }

        // All particles are finished only after every one exists. If a started particle reports
        // active, finishing each one right away would let FindEmptySlot hand the same particle
        // back, and the pool would end up holding one.
        for (i = 0; i < preCreatedParticles.Count; i++)
        {
            preCreatedParticles[i].FinishParticle();
        }

        audioManager.EnablePlayFX();
    }

    public void FinishAllParticles()
    {
        // Finishes every pooled particle of every type, active or not.
        int i;

        for (i = 0; i < iceParticles.Count; i++)
        {
            iceParticles[i].FinishParticle();
        }

        for (i = 0; i < stickedFloorParticles.Count; i++)
        {
            stickedFloorParticles[i].FinishParticle();
        }

        for (i = 0; i < bounceParticles.Count; i++)
        {
            bounceParticles[i].FinishParticle();
        }

        for (i = 0; i < paintParticles.Count; i++)
        {
            paintParticles[i].FinishParticle();
        }

        for (i = 0; i < stickedParticles.Count; i++)
        {
            stickedParticles[i].FinishParticle();
        }

        for (i = 0; i < fireParticles.Count; i++)
        {
            fireParticles[i].FinishParticle();
        }

        for (i = 0; i < sparkParticles.Count; i++)
        {
            sparkParticles[i].FinishParticle();
        }

        for (i = 0; i < jumpParticles.Count; i++)
        {
            jumpParticles[i].FinishParticle();
        }

        for (i = 0; i < cursorParticles.Count; i++)
        {
            cursorParticles[i].FinishParticle();
        }
    }

    /// <summary>
    /// Level loader prefabs win over common prefabs with the same name, and null comes back when
    /// neither has the name. levelLoader must have been set through SetLevelLoader first.
    /// </summary>
    public UnityEngine.Object GetLevelPrefab(string prefabName)
    {
        for (int i = 0; i < levelLoader.levelPrefabs.Length; i++)
        {
            if (levelLoader.levelPrefabs[i].name.CompareTo(prefabName) == 0)
            {
                return levelLoader.levelPrefabs[i];
            }
        }

        for (int i = 0; i < commonPrefabs.Length; i++)
        {
            if (commonPrefabs[i].name.CompareTo(prefabName) == 0)
            {
                return commonPrefabs[i];
            }
        }

        return null;
    }

    public bool CheckIfDemoEnded(int levelNumber)
    {
        // Only counts in demo builds: with a highest demo level of 103, level 104 ends the demo
        // and 103 does not.
        return levelNumber > maxDemoLevel && isDemo;
    }

    public void SetLevelLoader(VD_LevelLoader aLevelLoader)
    {
        levelLoader = aLevelLoader;
    }

    /// <summary>
    /// Order matters here. The starting checkpoint must be found before ResetLevel respawns at it.
    /// Physics is reset before the born is added. Logic objects are registered before the audio
    /// manager and sub-managers initialize. Particles are created just before the reset, which then
    /// finishes them.
    /// </summary>
    private void InitializeGameObjects(bool isCutSceneStoryTelling)
    {
        isLoadingLevelAsync = false;

        DeactivateRenderToTexturePaintings();

        currentCheckPoint = FindStartingCheckPoint();
        inputManager.InitializeLevel();
        menuManager.InitializeLevel();
        screenManager.InitializeLevelScreens();

        physicsManager.InitializeLevel();
        if (born != null)
        {
            physicsManager.AddPhysicsObject(born.GetBornPhysics());
        }

        brushManager.InitializeLevel(currentLevelNumber);

        InitializeAllLogicGameObjects();
        audioManager.InitializeLevelFx();
        audioManager.InitializeLevelVoices();

        backGorundManager.InitializeLevel();
        autoPaintManager.InitializeLevel();
        spawnerMagentaManager.InitializeLevel();

        InitializeLevelParticles();

        ResetAndReturnToLastCheckPoint(false);

        // In a storytelling cutscene the hero stays disabled. ResetLevel enables the hero when one
        // exists, so it is disabled after the reset.
        if (isCutSceneStoryTelling)
        {
            SetBornEnabled(false);
        }

        gameCamera.UpdateCamera();

        hudManager.InitializeLevel();

        CheckZ();
    }

    /// <summary>
    /// Only a debugging aid: it prints the name and position of each active non-HUD object with z
    /// below -9.5.
    /// </summary>
    private void CheckZ()
    {
        if (checkingZ)
        {
            System.Object[] objects = FindObjectsOfType(typeof(GameObject));
            foreach (System.Object o in objects)
            {
                GameObject go = (GameObject)o;
                if (go.transform.position.z < -9.5f)
                {
                    if (go.GetComponent<VD_HudElement>() == null)
                    {
                        print(" POSITION < 9.5 - " + go.name + " " + go.transform.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the time scale, leaves menu mode and saves the level number to the selected
    /// profile. It then loads the scene's text pack, and deactivates objects excluded by the level
    /// flags before InitializeGameObjects scans the scene, so those objects are never registered or
    /// initialized.
    /// </summary>
    public void InitializeLevel(int levelNumber, bool isCutSceneStoryTelling)
    {
        isLoadingLevelAsync = false;

        Time.timeScale = 1;

        isMenuMode = false;
        currentLevelNumber = levelNumber;

        profileManager.UpdateSelectedProfileLevel(currentLevelNumber, true, true);


        if (born != null)
        {
            born.transform.position = new Vector3(born.transform.position.x, born.transform.position.y, bornZ);
        }

        CheckLevelFlags();

        textManager.LoadTextPack(Application.loadedLevelName);

        InitializeGameObjects(isCutSceneStoryTelling);

        hudManager.SetFocus(string.Empty);
    }

    /// <summary>
    /// Runs the same setup without the born depth fix or level flags. The camera snaps to the
    /// screen that contains the checkpoint respawn position, which is the origin when there is no
    /// checkpoint.
    /// </summary>
    public void InitializeMenuMode()
    {
        isLoadingLevelAsync = false;
        isMenuMode = true;
        InitializeGameObjects(false);
        gameCamera.ForceCameraPos(screenManager.CalculateScreenByPosition(GetCurrentCheckPointRespawnPosition(), true).CalculateCamPos());
        hudManager.SetFocus(string.Empty);
    }

    public bool GetUnlockedOldSongs()
    {
        return profileManager.GetUnlockedOldSongs();
    }

    /// <summary>
    /// Runs only when SetGameEventHappened has just recorded the event. Some cases set further
    /// events, which recurse through SetGameEventHappened; GameClearedInChallengeMode, for example,
    /// sets UnlockedInternetLanguage, whose own case then runs.
    /// </summary>
    private void OnEventHappened(GameEvent e)
    {
        switch (e)
        {
            case GameEvent.GetBlueColor:
                SetGameEventHappened(GameEvent.GetEraserColor);
                break;
            case GameEvent.GetYellowColor:
                physicsManager.SetElectricityCanBeCut(true);
                break;
            case GameEvent.GameCleared:
                // when game is finished, just go to AllLevelsCleared level
                profileManager.UpdateSelectedProfileLevel(101, true, true);
                SetGameEventHappened(GameEvent.UnlockedChallengeMode);
                // The old songs entry is marked unviewed only when the songs were not unlocked
                // before this call.
                if (!GetUnlockedOldSongs())
                {
                    SetUnviewedSettings(SettingsUnviewedElements.HasViewedOldSongs);
                }
                profileManager.SetUnlockedOldSongs();
                profileManager.SaveMetaProfileData();
                break;
            case GameEvent.GameClearedInChallengeMode:
                // when game is finished, just go to AllLevelsCleared level
                profileManager.UpdateSelectedProfileLevel(101, true, true);
                SetGameEventHappened(GameEvent.UnlockedNewBackground);
                if (!EventHappened(GameEvent.UnlockedInternetLanguage))
                {
                    SetUnviewedSettings(SettingsUnviewedElements.HasViewedInternetLanguage);
                }
                SetGameEventHappened(GameEvent.UnlockedInternetLanguage);
                break;
            case GameEvent.ClearedAllLevelsInChallengeModeExceptLast:
                doLastChallengeModeLevelAnimation = true;
                break;
            case GameEvent.AutoActivateChallengeModeAnimationDone:
                SetGameEventHappened(GameEvent.HasDoneUnlockedChallengeModeCutScene);
                SetGameEventHappened(GameEvent.HasShownUnlockedChallengeModeLabel);
                break;
            case GameEvent.AutoActivateInternetLanguageDone:
                SetGameEventHappened(GameEvent.HasDoneUnlockedInternetLanguageCutScene);
                SetGameEventHappened(GameEvent.HasShownUnlockedInternetLanguageLabel);
                break;
            case GameEvent.UnlockedInternetLanguage:
                // When the text manager already had the language unlocked, the unlock label counts
                // as shown.
                if (textManager.HasUnlockedInternetLanguage())
                {
                    SetGameEventHappened(GameEvent.HasShownUnlockedInternetLanguageLabel);
                }
                textManager.SetHasUnlockedInternetLanguage(true);
                profileManager.SaveMetaProfileData();
                break;
            default:
                break;
        }
    }

    public void SetGameEventHappened(GameEvent e)
    {
        // The side effects in OnEventHappened run only when the profile manager returns true for
        // this event.
        if (profileManager.SetGameEventHappened(e))
        {
            OnEventHappened(e);
        }
    }

    public bool EventHappened(GameEvent e)
    {
        return profileManager.EventHappened(e);
    }

    public bool SetUnlockedMinigameHappened(UnlockedMinigames e)
    {
        return profileManager.SetUnlockedMinigameHappened(e);
    }

    public bool UnlockedMinigameHappened(UnlockedMinigames e)
    {
        return profileManager.UnlockedMinigameHappened(e);
    }

    public int GetUnlockedMinigameCount()
    {
        return profileManager.GetUnlockedMinigameCount();
    }

    public void RemoveUnlockedMinigameHappened(UnlockedMinigames e)
    {
        profileManager.RemoveUnlockedMinigameHappened(e);
    }

    public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e)
    {
        return profileManager.SetUnlockedArtGalleryHappened(e);
    }

    public bool UnlockedArtGalleryHappened(UnlockedArtGallery e)
    {
        return profileManager.UnlockedArtGalleryHappened(e);
    }

    public int GetUnlockedArtGalleryCount()
    {
        return profileManager.GetUnlockedArtGalleryCount();
    }

    public void RemoveUnlockedArtGalleryHappened(UnlockedArtGallery e)
    {
        profileManager.RemoveUnlockedArtGalleryHappened(e);
    }

    public bool SetUnviewedMinigame(ExtrasUnviewedMinigameEvents e)
    {
        return profileManager.SetUnviewedMinigame(e);
    }

    public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
    {
        return profileManager.UnviewedMinigameHappened(e);
    }

    public void RemoveUnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
    {
        profileManager.RemoveUnviewedMinigameHappened(e);
    }

    public int GetUnviewedMinigameCount()
    {
        return profileManager.GetUnviewedMinigameCount();
    }

    public bool SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
    {
        return profileManager.SetUnviewedArtGallery(e);
    }

    public int GetUnviewedArtGalleryCount()
    {
        return profileManager.GetUnviewedArtGalleryCount();
    }

    public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
    {
        return profileManager.UnviewedArtGalleryHappened(e);
    }

    public void RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
    {
        // The game is saved only when the profile reports that something was removed.
        if (profileManager.RemoveUnviewedArtGalleryHappened(e))
        {
            profileManager.SaveGame();
        }
    }

    public bool SetUnviewedSettings(SettingsUnviewedElements e)
    {
        return profileManager.SetUnviewedSettings(e);
    }

    public bool UnviewedSettingsHappened(SettingsUnviewedElements e)
    {
        return profileManager.UnviewedSettingsHappened(e);
    }

    public void RemoveUnviewedSettingsHappened(SettingsUnviewedElements e)
    {
        profileManager.RemoveUnviewedSettings(e);
    }

    public int GetUnviewedSettingsCount()
    {
        return profileManager.GetUnviewedSettingsCount();
    }

    public void AddLogicObject(VD_Logic logic)
    {
        // The Contains check keeps each object once; its cost grows with the list length.
        if (!logicObjects.Contains(logic))
        {
            logicObjects.Add(logic);
        }
    }

    private void RemoveLogicObject(VD_Logic logic)
    {
        logicObjects.Remove(logic);
    }

    /// <summary>
    /// Rebuilds the list from every active VD_Logic in the scene. Persistent objects are registered
    /// but not initialized again. Every other object receives Initialize only when neither the
    /// logic nor its HUD element reports itself initialized.
    /// </summary>
    private void InitializeAllLogicGameObjects()
    {
        logicObjects.Clear();
        VD_HudElement hud;

        System.Object[] objects = FindObjectsOfType(typeof(VD_Logic));

        foreach (System.Object o in objects)
        {
            VD_Logic log = (VD_Logic)o;

            AddLogicObject(log);

            if (!IsPersistent(log.gameObject))
            {
                hud = log.GetComponent<VD_HudElement>();
                if (!log.IsInitialized())
                {
                    if (hud == null || (hud != null && !hud.isInitialized))
                    {
                        log.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    public void SetBornEnabled(bool bornEnabled)
    {
        SetBornEnabled(bornEnabled, born);
    }

    /// <summary>
    /// Returns at once when no current born is set, even if logicBorn is given, and expects
    /// children named BornPhysics and BornSprite plus an aura. Enabling activates those objects and
    /// registers their logic and the born's FX, but leaves the physics component disabled;
    /// SetBornType enables it afterwards. Disabling unregisters them and deactivates the born's
    /// whole tree.
    /// </summary>
    public void SetBornEnabled(bool bornEnabled, VD_LogicBorn logicBorn)
    {
        if (born == null)
        {
            return;
        }

        VD_Logic logic = logicBorn.GetComponent<VD_Logic>();
        VD_Physics physics = logic.transform.FindChild("BornPhysics").GetComponent(typeof(VD_Physics)) as VD_Physics;
        VD_GraphicsComponent borderGraphic = logic.transform.FindChild("BornSprite").GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
        VD_GraphicsComponent auraGraphic = logicBorn.GetAura().GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();

        isBornEnabled = bornEnabled;

        if (bornEnabled)
        {
            logicBorn.gameObject.active = true;

            logicBorn.transform.FindChild("BornAura").gameObject.active = true;

            borderGraphic.Enable();
            borderGraphic.gameObject.active = true;
            auraGraphic.Enable();
            auraGraphic.gameObject.active = true;
            physics.Disable();
            physics.gameObject.active = true;

            AddLogicObject(logicBorn);
            AddLogicObject(physics.GetComponent<VD_Logic>());
            AddLogicObject(borderGraphic.GetComponent<VD_Logic>());
            AddLogicObject(auraGraphic.GetComponent<VD_Logic>());
            AddLogicObject(logicBorn.GetAura());

            audioManager.AddGameObjectFx(logicBorn.gameObject);
        }
        else
        {
            physics.Disable();
            borderGraphic.Disable();
            auraGraphic.Disable();

            RemoveLogicObject(logicBorn);
            RemoveLogicObject(physics.GetComponent<VD_Logic>());
            RemoveLogicObject(borderGraphic.GetComponent<VD_Logic>());
            RemoveLogicObject(auraGraphic.GetComponent<VD_Logic>());
            RemoveLogicObject(logicBorn.GetAura());

            DisactivateGameObject(logicBorn.gameObject);
        }
    }

    private void ResetPulseTime()
    {
        currentPulseTime = 0f;
        isPulseFrame = true;
    }

    private bool IsPulseFrame()
    {
        return isPulseFrame;
    }

    /// <summary>
    /// Accumulates frame time and restarts from 0 on a pulse. With pulseTime 0.5 and frames of 0.2
    /// s, the total goes 0.2, 0.4, 0.6; the third frame pulses and the extra 0.1 is dropped.
    /// </summary>
    private void UpdatePulse()
    {
        currentPulseTime += Time.deltaTime;
        isPulseFrame = (currentPulseTime >= pulseTime);
        if (isPulseFrame)
        {
            currentPulseTime = 0f;
        }
    }

    /// <summary>
    /// With fading, the reset waits until Update sees the black overlay become opaque; without it,
    /// the level resets immediately.
    /// </summary>
    public void ResetAndReturnToLastCheckPoint(bool fading)
    {
        if (fading)
        {
            isReturningToLastCheckPoint = true;
            hudLoading.SetColor(LoadingColor.Black);
            hudLoading.Show(true, false);
        }
        else
        {
            ResetLevel();
        }
    }

    public bool IsBorn(VD_Physics phys)
    {
        // Compares the instance id of the physics object's game object with that of the current
        // born's physics object.
        return phys.gameObject.GetInstanceID() == GetBorn().GetBornPhysics().gameObject.GetInstanceID();
    }

    /// <summary>
    /// Returns the level to the current checkpoint. It finishes the particles, resets the
    /// sub-managers, enables the born, and then messages the scene.
    /// </summary>
    private void ResetLevel()
    {
        currentPhysicsFramesToSkip = skipPhysicsFramesAtReset;

        FinishAllParticles();
        brushManager.Reset();
        activateChangeMode = false;
        backGorundManager.Reset();
        autoPaintManager.Reset();
        spawnerMagentaManager.Reset();
        ResetPulseTime();
        isReturningToLastCheckPoint = false;
        if (born != null)
        {
            SetBornEnabled(true);
        }
        if (currentCheckPoint != null)
        {
            screenManager.ReturnToLastCheckPoint(currentCheckPoint.GetCameraModeWhenSaved());
        }
        physicsManager.ReturnToLastCheckPoint();


        // Each loop sends one message to every active object before the next loop starts, so every
        // PreReset runs before any Reset. HUD elements that are not yet initialized are skipped.
        // The object list is gathered once, so an object created by a Reset handler gets no later
        // phase.
        System.Object[] objects = FindObjectsOfType(typeof(GameObject));

        foreach (System.Object o in objects)
        {
            GameObject go = (GameObject)o;

            if (go != null)
            {
                VD_HudElement hud = go.GetComponent<VD_HudElement>();
                if (hud == null || (hud != null && hud.isInitialized))
                {
                    go.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        foreach (System.Object o in objects)
        {
            GameObject go = (GameObject)o;

            if (go != null)
            {
                VD_HudElement hud = go.GetComponent<VD_HudElement>();
                if (hud == null || (hud != null && hud.isInitialized))
                {
                    go.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        foreach (System.Object o in objects)
        {
            GameObject go = (GameObject)o;

            if (go != null)
            {
                VD_HudElement hud = go.GetComponent<VD_HudElement>();
                if (hud == null || (hud != null && hud.isInitialized))
                {
                    go.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // The born goes to the respawn point with its z forced to bornZ. Without a checkpoint that
        // point is the origin, and no respawn call is made.
        Vector3 checkPointPos = GetCurrentCheckPointRespawnPosition();
        if (born != null)
        {
            born.SetInitialPosition(new Vector3(checkPointPos.x, checkPointPos.y, bornZ));
            if (currentCheckPoint != null)
            {
                currentCheckPoint.RespawnBorn();
            }
        }

        hudLoading.Hide();
        if (currentCheckPoint != null)
        {
            screenManager.ResetCameraPosition();
        }

        // A reset always ends unpaused.
        Unpause();
    }

    public void SetCameraMode(CameraMode cameraMode, bool createStuffForCameraMode)
    {
        gameCamera.ChangeCameraMode(cameraMode, createStuffForCameraMode);
    }

    /// <summary>
    /// Marks the checkpoint's remove-all-paintings effect as active and starts the auto-paint side
    /// of it; EndCheckPointEffect with the same id ends both.
    /// </summary>
    public void StartCheckPointEffect(int checkPointId, VD_LogicCheckPoint checkpoint)
    {
        StartPerformingCheckPointRemoveAllPaintings(checkPointId, checkpoint);
        autoPaintManager.StartCheckPointEffect();
    }

    public void UpdateCheckPointEffect()
    {
        autoPaintManager.UpdateCheckPointEffect();
    }

    public void EndCheckPointEffect(int checkPointId)
    {
        EndPerformingCheckPointRemoveAllPaintings(checkPointId);
        autoPaintManager.EndCheckPointEffect();
    }

    public VD_LogicBorn GetBorn()
    {
        return born;
    }

    public Vector3 GetBornPosition()
    {
        // In menu mode, or without a born, this is the origin, so UpdateLogic then measures the
        // physics radius from the origin.
        if (!isMenuMode && born != null)
        {
            return born.GetBornPhysics().transform.position;
        }
        else
        {
            return Vector3.zero;
        }
    }

    public bool IsCurrentCheckPointStartingCheckPoint()
    {
        if (currentCheckPoint != null)
        {
            return currentCheckPoint.startingCheckPoint;
        }

        return true; // menu mode -> no currentCheckPoint ( so respawn position won't matter )
    }

    public Vector3 GetCurrentCheckPointRespawnPosition()
    {
        if (currentCheckPoint != null)
        {
            return currentCheckPoint.GetRespawnPosition();
        }

        return Vector3.zero;
    }

    public bool HasPermanentAutoPaints(VD_Terrain terrain)
    {
        return autoPaintManager.HasPermanentAutoPaints(terrain);
    }

    public VD_LogicCheckPoint GetCurrentCheckPoint()
    {
        return currentCheckPoint;
    }

    public VD_Terrain GetCurrentTerrain()
    {
        // Requires a born to be set.
        return born.GetCurrentTerrain();
    }

    /// <summary>
    /// Stamps the new checkpoint with the current born type and camera mode, then broadcasts
    /// SaveState to every active object in the scene. The checkpoint must not be null.
    /// </summary>
    public void SetCurrentCheckPoint(VD_LogicCheckPoint newCheckPoint)
    {
        currentCheckPoint = newCheckPoint;
        currentCheckPoint.SetBornTypeWhenSaved(currentBornType);
        currentCheckPoint.SetCameraModeWhenSaved(gameCamera.GetCameraMode());

        System.Object[] objects = FindObjectsOfType(typeof(GameObject));

        foreach (System.Object o in objects)
        {
            GameObject go = (GameObject)o;
            go.SendMessage("SaveState", SendMessageOptions.DontRequireReceiver);
        }
    }

    public bool IsPaused()
    {
        return isPaused;
    }

    /// <summary>
    /// The camera is paused only on the step into pause; repeated calls still send Pause to the
    /// logic objects and the audio again. The left mouse button stays usable while other control is
    /// disabled.
    /// </summary>
    public void Pause()
    {
        if (!isPaused)
        {
            gameCamera.Pause();
        }
        isPaused = true;
        inputManager.DisableControl();
        inputManager.SetCanControlMouseLeft(true);

        for (int i = 0; i < logicObjects.Count; i++)
        {
            logicObjects[i].SendMessage("Pause", SendMessageOptions.DontRequireReceiver);
        }

        audioManager.Pause();
    }

    /// <summary>
    /// Has no guard, so it resumes the camera, audio and logic objects even when nothing was
    /// paused.
    /// </summary>
    public void Unpause()
    {
        isPaused = false;
        inputManager.EnableControl();

        for (int i = 0; i < logicObjects.Count; i++)
        {
            logicObjects[i].SendMessage("Unpause", SendMessageOptions.DontRequireReceiver);
        }

        audioManager.Unpause();
        gameCamera.Unpause();
    }

    /// <summary>
    /// Objects flagged with updateOnlyIfInsidePhysicsRadium update only within physicsUpdateRadium
    /// of the born; with a radius of 20, such an object 25 units away skips this frame. Unflagged
    /// objects update every frame.
    /// </summary>
    private void UpdateLogic()
    {
        bool canUpdate;
        for (int i = 0; i < logicObjects.Count; i++)
        {
            canUpdate = true;
            if (logicObjects[i].updateOnlyIfInsidePhysicsRadium)
            {
                float distance = Vector3.Distance(GetBornPosition(), logicObjects[i].GetPositionToCheckPhysicsRadium());
                canUpdate = (distance <= physicsManager.physicsUpdateRadium);
            }

            if (canUpdate)
            {
                logicObjects[i].UpdateLogic();
            }
        }
    }


    public int GetLevelNumber()
    {
        return currentLevelNumber;
    }

    public void UpdateBackGorunds()
    {
        backGorundManager.UpdateBackgorunds();
    }

    /// <summary>
    /// Fades to white and fades out FX sounds; UpdateChangeMode finishes the switch once the
    /// overlay is opaque.
    /// </summary>
    public void ActivateChangeMode()
    {
        hudLoading.Show(true, true);
        hudLoading.SetColor(LoadingColor.White);
        audioManager.FadeOutAllFxSounds();

        activateChangeMode = true;
    }

    /// <summary>
    /// Once the overlay is opaque, it toggles challenge mode, and also the debug level flag when
    /// debugging. It then reloads the current scene without changing the song. LoadLevel reads the
    /// challenge state when picking the level flag, so unless a tutorial is active the reload uses
    /// the new mode.
    /// </summary>
    public void UpdateChangeMode()
    {
        if (activateChangeMode && hudLoading.IsOpaque())
        {
            activateChangeMode = false;

            if (!debugging)
            {
                SetChallengeModeActivated(!IsChallengeModeActivated());
            }
            else
            {
                if (debuggingLevelFlags == LevelFlags.Challenge)
                {
                    debuggingLevelFlags = LevelFlags.Normal;
                    SetChallengeModeActivated(false);
                }
                else
                {
                    debuggingLevelFlags = LevelFlags.Challenge;
                    SetChallengeModeActivated(true);
                }
            }

            LoadLevel(Application.loadedLevelName, false);
        }
    }

    public void RepaintAutoPaintsOfTerrain(VD_Terrain terrain, ref VD_Quad totalRemovedPaintQuad)
    {
        autoPaintManager.RepaintAutoPaintsOfTerrain(terrain, ref totalRemovedPaintQuad);
    }

    public void FadeOutSong()
    {
        audioManager.FadeOutSong();
    }

    public bool IsLoadingLevelAsync()
    {
        return isLoadingLevelAsync;
    }

    /// <summary>
    /// Per-frame order is: stream loading, the web-player check, expiry, the update gate, camera,
    /// pulse and time played, the physics countdown and physics, input, born movement and logic,
    /// audio, a pending reset, and a pending palette.
    /// </summary>
    private void Update()
    {
        float timeBetweenFrames = Time.deltaTime;

        if (isLoadingLevelAsync)
        {
            streamLoader.Update();
        }

        if (Application.isWebPlayer)
        {
            urlChecker.Update();

            string url = string.Empty;
            // When IsPirated reports true, nothing else runs this frame.
            if (urlChecker.IsPirated(out url))
            {
                return;
            }
        }

        if (hasMaxDate && System.DateTime.Now > maxDate)
        {
            Application.Quit();
            canStartUpdating = false;
        }

        if (!canStartUpdating || isLoadingLevelAsync)
        {
            return;
        }

        autoPaintManager.ResetNumRepaintsThisFrame();

        gameCamera.UpdateCamera();

        if (!IsPaused())
        {
            UpdatePulse();

            if (!isMenuMode)
            {
                currentProfileTimePlayed += timeBetweenFrames;

                // Time played is counted in seconds and held at 5000.
                if (currentProfileTimePlayed > 5000)
                {
                    currentProfileTimePlayed = 5000;
                }
            }
        }

        if (currentPhysicsFramesToSkip > 0)
        {
            currentPhysicsFramesToSkip--;
        }

        if (!IsPaused() && Time.deltaTime > 0f)
        {
            // Physics runs only in the Playing or Minigame state, when not paused, with nonzero
            // frame time, and after the reset countdown has run out.
            if (menuManager.GetGameState() == GameState.Playing || menuManager.GetGameState() == GameState.Minigame)
            {
                if (currentPhysicsFramesToSkip <= 0)
                {
                    physicsManager.UpdatePhysics();
                }
            }
        }

        // Input and the mouse update even while paused.
        inputManager.UpdateInput();
        brushManager.UpdateMouse();

        if (!IsPaused() && Time.deltaTime > 0f)
        {
            if (born != null)
            {
                GetBorn().UpdateBornMovements();
            }

            UpdateLogic();
        }

        audioManager.UpdateAudio();

        if (isReturningToLastCheckPoint && hudLoading.IsOpaque())
        {
            ResetLevel();
        }

        if (addPalette)
        {
            hudManager.AddHudElement("HudTerrainPainter");
            addPalette = false;
        }

        UpdateRateApp();

        mAutoQualityWatchdog.UpdateWathdog(timeBetweenFrames);

    }

    /// <summary>
    /// Works children first and returns true when it destroyed the object. DestroyImmediate removes
    /// a child from its parent at once, shifting the next child into the same index, so the loop
    /// steps back one. Minigame controllers are destroyed even though managers otherwise persist.
    /// </summary>
    private bool DestroyGameObjectAndSonsIfNotPersistent(GameObject go)
    {
        if (go != null)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (DestroyGameObjectAndSonsIfNotPersistent(go.transform.GetChild(i).gameObject))
                {
                    i--;
                }
            }

            if (go != null)
            {
                if (!IsPersistent(go) || IsMiniGameController(go))
                {

                    DestroyImmediate(go);
                    return true;
                }
            }
        }

        return false;
    }

    private bool IsMiniGameController(GameObject go)
    {
        VD_Manager manager = go.GetComponent<VD_Manager>();
        if (manager != null)
        {
            return manager.IsMinigameController();
        }

        return false;
    }

    private void UpdateRateApp()
    {
    }

    /// <summary>
    /// Clears the logic list and particle pools and releases the brush textures. It destroys the
    /// song object only when the next level changes song, deletes painting and void objects, and
    /// then sweeps every active object.
    /// </summary>
    private void DestroyAllNonPersistentGameObjects()
    {
        logicObjects.Clear();

        ClearParticles();

        brushManager.ReleaseBrushTextures();


        if (changeSongAfterLoadLevel)
        {
            audioManager.DestroySongGameObject();
        }

        physicsManager.DeleteAllPaintingObjects(true);
        gameCamera.DestroyVoidObjects();

        System.Object[] objects = FindObjectsOfType(typeof(GameObject));

        foreach (System.Object o in objects)
        {
            if (o != null)
            {
                GameObject go = (GameObject)o;
                if (go != null)
                {
                    DestroyGameObjectAndSonsIfNotPersistent(go);
                }
            }
        }
    }

    private void SendEndLevelMessageToAllGameObjects()
    {
        System.Object[] objects = FindObjectsOfType(typeof(GameObject));

        foreach (System.Object o in objects)
        {
            if (o != null)
            {
                GameObject go = (GameObject)o;
                go.SendMessage("EndLevel", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private bool IsPersistent(GameObject go)
    {
        // An object persists when its root holds the game camera, the paintings camera, any
        // VD_Manager, a VD_Song or a VD_Voice, or when the object itself has a
        // SpriteAnimationPump.
        return BelongsToCamera(go) || BelongsToPersistentManager(go) || IsSong(go) || IsVoice(go) || IsSpriteAnimationPump(go);
    }

    private bool IsSpriteAnimationPump(GameObject go)
    {
        return go.GetComponent<SpriteAnimationPump>() != null;
    }

    private bool IsSong(GameObject go)
    {
        // Recurses up to the root, so only a VD_Song on the root counts; the checks below follow
        // the same pattern.
        if (go.transform.parent == null)
        {
            return go.GetComponent<VD_Song>() != null;
        }
        else
        {
            return IsSong(go.transform.parent.gameObject);
        }
    }

    private bool IsVoice(GameObject go)
    {
        if (go.transform.parent == null)
        {
            return go.GetComponent<VD_Voice>() != null;
        }
        else
        {
            return IsVoice(go.transform.parent.gameObject);
        }
    }

    private bool BelongsToCamera(GameObject go)
    {
        if (go.transform.parent == null)
        {
            return go.GetComponent<VD_GameCamera>() != null || go.GetComponent<VD_PaintingsCamera>() != null;
        }
        else
        {
            return BelongsToCamera(go.transform.parent.gameObject);
        }
    }

    private bool BelongsToPersistentManager(GameObject go)
    {
        if (go.transform.parent == null)
        {
            return go.GetComponent<VD_Manager>() != null;
        }
        else
        {
            return BelongsToPersistentManager(go.transform.parent.gameObject);
        }
    }

    private bool BelongsToBorn(GameObject go)
    {
        if (go.transform.parent == null)
        {
            return go.GetComponent<VD_LogicBorn>() != null;
        }
        else
        {
            return BelongsToBorn(go.transform.parent.gameObject);
        }
    }

    public int GetNumberOfPaintParticles()
    {
        int i;
        int result = 0;

        // Counts pooled paint particles whose state is anything other than Disactivated.
        for (i = 0; i < paintParticles.Count; i++)
        {
            if (paintParticles[i].GetCurrentState() != LogicState.Disactivated)
            {
                result += 1;
            }
        }

        return result;
    }

    /// <summary>
    /// Performs a level change across frames. The first LateUpdate after LoadLevel enters the
    /// loading state and sends EndLevel. A later one, once the level is ready, clears the scene and
    /// starts the async load.
    /// </summary>
    private void LateUpdate()
    {
        UpdateChangeMode();
        if (loadAnotherLevel)
        {
            loadAnotherLevel = false;

            menuManager.SetGameState(GameState.LoadingNextLevel);
            SendEndLevelMessageToAllGameObjects();
            // The born is enabled again before the scene is cleared.
            if (born != null)
            {
                SetBornEnabled(true);
            }

            isLoadingLevelAsync = true;
        }

        // Proceeds when the stream loader reports the level loadable, or when Unity reports the
        // scene fully streamed at progress 1.
        if ((isLoadingLevelAsync && (streamLoader.CanLevelBeLoaded(loadLevelName) || Application.GetStreamProgressForLevel(loadLevelName) == 1.0f)))
        {
            isLoadingLevelAsync = false;
            DestroyAllNonPersistentGameObjects();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            Application.LoadLevelAsync(loadLevelName);
            System.GC.Collect();

            // The level being left is still the loaded one until the new level loads.
            if (Application.loadedLevelName.CompareTo("Menu") != 0)
            {
                textManager.UnLoadTextPack(Application.loadedLevelName);
            }
        }
    }

    /// <summary>
    /// Cycles Blue, Green, Brown, Red, Yellow and back to Blue, advancing only when the event for
    /// the next color has happened and otherwise returning to Blue. For example, with Green and
    /// Brown unlocked but not Red, Brown goes to Blue. Black returns the palette's last color, and
    /// any other color comes back unchanged.
    /// </summary>
    public TerrainColor GetNextColor()
    {
        TerrainColor currentColor = hudPalette.GetCurrentColor();
        TerrainColor nextColor = currentColor;

        switch (currentColor)
        {
            case TerrainColor.Black:
                nextColor = hudPalette.GetLastColor();
                break;
            case TerrainColor.Blue:
                if (EventHappened(GameEvent.GetGreenColor))
                {
                    nextColor = TerrainColor.Green;
                }
                else
                {
                    nextColor = TerrainColor.Blue;
                }
                break;
            case TerrainColor.Green:
                if (EventHappened(GameEvent.GetBrownColor))
                {
                    nextColor = TerrainColor.Brown;
                }
                else
                {
                    nextColor = TerrainColor.Blue;
                }
                break;
            case TerrainColor.Brown:
                if (EventHappened(GameEvent.GetRedColor))
                {
                    nextColor = TerrainColor.Red;
                }
                else
                {
                    nextColor = TerrainColor.Blue;
                }
                break;
            case TerrainColor.Red:
                if (EventHappened(GameEvent.GetYellowColor))
                {
                    nextColor = TerrainColor.Yellow;
                }
                else
                {
                    nextColor = TerrainColor.Blue;
                }
                break;
            case TerrainColor.Yellow:
                nextColor = TerrainColor.Blue;
                break;
        }

        return nextColor;
    }

    /// <summary>
    /// Steps the same cycle backwards. From Blue it jumps to the highest unlocked color, so with
    /// Red unlocked but not Yellow, Blue goes to Red. The other colors step back without checking
    /// events.
    /// </summary>
    public TerrainColor GetPreviousColor()
    {
        TerrainColor currentColor = hudPalette.GetCurrentColor();
        TerrainColor previousColor = currentColor;

        switch (currentColor)
        {
            case TerrainColor.Black:
                previousColor = hudPalette.GetLastColor();
                break;
            case TerrainColor.Blue:
                if (EventHappened(GameEvent.GetYellowColor))
                {
                    previousColor = TerrainColor.Yellow;
                }
                else if (EventHappened(GameEvent.GetRedColor))
                {
                    previousColor = TerrainColor.Red;
                }
                else if (EventHappened(GameEvent.GetBrownColor))
                {
                    previousColor = TerrainColor.Brown;
                }
                else if (EventHappened(GameEvent.GetGreenColor))
                {
                    previousColor = TerrainColor.Green;
                }
                else
                {
                    previousColor = TerrainColor.Blue;
                }
                break;
            case TerrainColor.Green:
                previousColor = TerrainColor.Blue;
                break;
            case TerrainColor.Brown:
                previousColor = TerrainColor.Green;
                break;
            case TerrainColor.Red:
                previousColor = TerrainColor.Brown;
                break;
            case TerrainColor.Yellow:
                previousColor = TerrainColor.Red;
                break;
        }

        return previousColor;
    }

    public void SetMouseVisible(bool visible)
    {
        brushManager.ChangeMouseVisible(visible);
    }

    public bool GetRenderToTexturePaintingsActive()
    {
        return mRenderToTexturePaintingsActivated;
    }

    /// <summary>
    /// Hides the Paintings object and the paintings camera, and adds layers 17 and 18 to the main
    /// camera's culling mask: 2^17 + 2^18 = 131072 + 262144 = 393216. The flag check keeps this
    /// addition paired with the subtraction in ActivateRenderToTexturePaintings.
    /// </summary>
    public void DeactivateRenderToTexturePaintings()
    {
        if (GetRenderToTexturePaintingsActive())
        {
            mRenderToTexturePaintingsActivated = false;

            gameCamera.transform.FindChild("Paintings").gameObject.active = false;
            gameCamera.transform.FindChild("PaintingsCamera").gameObject.active = false;
            gameCamera.camera.cullingMask += (int)Mathf.Pow(2, 17) + (int)Mathf.Pow(2, 18);
        }
    }

    public void ActivateRenderToTexturePaintings()
    {
        if (!GetRenderToTexturePaintingsActive())
        {
            mRenderToTexturePaintingsActivated = true;

            gameCamera.transform.FindChild("Paintings").gameObject.active = true;
            gameCamera.transform.FindChild("PaintingsCamera").gameObject.active = true;
            gameCamera.camera.cullingMask -= (int)Mathf.Pow(2, 17) + (int)Mathf.Pow(2, 18);
        }
    }

    public int GetCurrentQuality()
    {
        return QualitySettings.GetQualityLevel();
    }

    public bool GetVSyncActive()
    {
        return mVSyncActivated;
    }

    /// <summary>
    /// Each vsync change reapplies the quality level.
    /// </summary>
    public void DeactivateVSync()
    {
        if (GetVSyncActive())
        {
            mVSyncActivated = false;
            UpdateQualityMode();
        }
    }

    public void ActivateVSync()
    {
        if (!GetVSyncActive())
        {
            mVSyncActivated = true;
            UpdateQualityMode();
        }
    }

    public bool GetAutoQualityActive()
    {
        return mAutoQualityActivated;
    }

    public void DeactivateAutoQuality()
    {
        if (GetAutoQualityActive())
        {
            mAutoQualityActivated = false;
        }
    }

    /// <summary>
    /// Enabling reinitializes the watchdog first; disabling only clears the flag.
    /// </summary>
    public void ActivateAutoQuality()
    {
        if (!GetAutoQualityActive())
        {
            mAutoQualityWatchdog.Initialize();
            mAutoQualityActivated = true;
        }
    }

    public bool GetHDTexturesActive()
    {
        return mHDTexturesActivated;
    }

    /// <summary>
    /// HD texture changes reapply both the quality level and the render texture size.
    /// </summary>
    public void DeactivateHDTextures()
    {
        if (GetHDTexturesActive())
        {
            mHDTexturesActivated = false;
            UpdateQualityMode();
            UpdateRTTSize();
        }
    }

    public void ActivateHDTextures()
    {
        if (!GetHDTexturesActive())
        {
            mHDTexturesActivated = true;
            UpdateQualityMode();
            UpdateRTTSize();
        }
    }

    /// <summary>
    /// Maps the two toggles onto quality levels: HD textures and vsync give 0, HD textures alone
    /// give 1, vsync alone gives 2, and neither gives 3. The true argument lets Unity apply
    /// expensive changes as well.
    /// </summary>
    private void UpdateQualityMode()
    {
        if (GetHDTexturesActive() && GetVSyncActive())
        {
            QualitySettings.SetQualityLevel(0, true);
        }
        else if (GetHDTexturesActive() && !GetVSyncActive())
        {
            QualitySettings.SetQualityLevel(1, true);
        }
        else if (!GetHDTexturesActive() && GetVSyncActive())
        {
            QualitySettings.SetQualityLevel(2, true);
        }
        else if (!GetHDTexturesActive() && !GetVSyncActive())
        {
            QualitySettings.SetQualityLevel(3, true);
        }
    }

    /// <summary>
    /// Uses a 2048 render texture with HD textures on and 1024 otherwise.
    /// </summary>
    private void UpdateRTTSize()
    {
        if (GetHDTexturesActive())
        {
            gameCamera.SetRTTat2048();
        }
        else
        {
            gameCamera.SetRTTat1024();
        }
    }

}
