/*
 * Runs the paint cursor as a state machine. UpdateState reads the brush, menu, HUD and input
 * managers and returns the next LogicState, and ChangeState sets that state's sprite animation
 * before passing the state to the base class. Initialize has to run first, because every manager
 * reference is resolved there by a scene search. Most states consult CheckMouseVisibility and drop
 * to Disactivated when the cursor must hide. While Idle, the cursor also spawns jittered particles
 * at a throttled rate whenever the mouse moves.
 */
using UnityEngine;

public class VD_LogicCursor : VD_Logic 
{
    private VD_GraphicsSprite sprite;

    private VD_MenuManager menuManager;
    	
    private VD_BrushManager brushManager;
    private VD_HudPalette hudPalette;
    private VD_HudElement hudNoPaintingsLeft;
    private VD_InputManager inputManager;
    
    /// <summary>
    /// Seconds that must pass between two cursor particles; the timer below counts up toward it
    /// only during Idle updates.
    /// </summary>
    public float timeBetweenPaintParticles = 0.1f;
    private float currentTimeBetweenPaintParticles;
    /// <summary>
    /// Full width of the random offset on x and y: with 3.0, each particle lands up to 1.5 units to
    /// either side of the cursor.
    /// </summary>
    public float particlePositionVariation = 3.0f;
    
    /// <summary>
    /// Material used by the cursor particles; SetColor tints it together with the cursor's own
    /// material.
    /// </summary>
    public Material cursorParticlesMaterial;
    
    /// <summary>
    /// True when the mouse moved during the last Idle update; ShowParticleEffect spawns nothing
    /// while it is false.
    /// </summary>
    private bool showParticleEffect;
           
    /// <summary>
    /// Managers are found by type, and the out-of-paint HUD element by the object name
    /// "HudNoPaintingsLeft"; if that object is absent, GameObject.Find returns null and the
    /// GetComponent call throws.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        sprite = GetComponent<VD_GraphicsSprite>();
        menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
        hudPalette = FindObjectOfType(typeof(VD_HudPalette)) as VD_HudPalette;
        brushManager = FindObjectOfType(typeof(VD_BrushManager)) as VD_BrushManager;
        inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
        hudNoPaintingsLeft = GameObject.Find("HudNoPaintingsLeft").GetComponent<VD_HudElement>();
    }
    
    public override void Reset()
    {
        base.Reset();

        // Cleared so that no particles appear until an Idle update sees the mouse move again.
        showParticleEffect = false;
    }
    
    public override void Pause()
    {
        base.Pause();
        	
        // Particles already spawned are ended before the cursor is disabled, so none linger over
        // the paused game.
        gameWorldManager.FinishAllCursorParticles();
        
        ChangeState(LogicState.Disactivated);
    }

    /// <summary>
    /// Forces a state from outside, skipping the transition rules in UpdateState but still running
    /// ChangeState's sprite setup.
    /// </summary>
    public void SetState(LogicState newState)
    {
        ChangeState(newState);
    }
    
    /// <summary>
    /// Returns Disactivated when any one of five conditions hides the cursor: loading screen,
    /// palette HUD not added, mouse hidden by the brush manager, menu mode, or pause. Otherwise it
    /// returns the current state unchanged.
    /// </summary>
    public LogicState CheckMouseVisibility()
    {
        if (menuManager.IsLoadingScreenActive() || !hudPalette.isAddedToHudManager || !brushManager.IsMouseVisisble() || menuManager.IsMenuMode(menuManager.GetGameState()) || menuManager.IsPauseGameState(menuManager.GetGameState()))
        {
            return LogicState.Disactivated;
        }
        else
        {
            return currentState;
        }
    }


    private void ShowPaintingParticleEffect()
    {
        // Throttle: the timer resets only when a particle spawns. With the default 0.1 s at 60
        // fps, about 0.0167 s per frame, a moving cursor spawns a particle roughly every six
        // frames.
        if (currentTimeBetweenPaintParticles >= timeBetweenPaintParticles)
        {
            currentTimeBetweenPaintParticles = 0.0f;

            
            // Each of x and y is offset by (Random.value - 0.5) * particlePositionVariation, a
            // spread centered on the cursor. The particle is sized at 1.5 times the cursor
            // sprite's width.
            gameWorldManager.InitParticle(ParticleType.Cursor,
                                          TextAnchor.MiddleCenter,
                                          new Vector3(transform.position.x + (Random.value - 0.5f) * particlePositionVariation, transform.position.y + (Random.value - 0.5f) * particlePositionVariation, transform.position.z + 0.05f/*bring to front*/),
                                          Quaternion.identity,
                                          sprite.GetWidth() * 1.5f);
        }
    }
    
    /// <summary>
    /// Spawns only if gameWorldManager is not hiding the cursor, the state is Idle and the mouse
    /// moved; the throttle in ShowPaintingParticleEffect still applies on top.
    /// </summary>
    public void ShowParticleEffect()
    {
        if (!gameWorldManager.hideCursor && currentState == LogicState.Idle && showParticleEffect)
        {
            ShowPaintingParticleEffect();
        }
    }
    

    protected override LogicState UpdateState()
    {
        LogicState checkState;
        // checkState is either Disactivated or currentState, so a test of checkState !=
        // currentState below just means the cursor must hide now.
        checkState = CheckMouseVisibility();

        switch (currentState)
        {
            case LogicState.Disactivated:
                // Reactivation needs every condition of CheckMouseVisibility to be clear, plus no
                // painting in progress, so the cursor does not reappear in the middle of a stroke.
                if (
                    brushManager.IsMouseVisisble()
                    && !menuManager.IsMenuMode(menuManager.GetGameState())
                    && !menuManager.IsPauseGameState(menuManager.GetGameState())
                    && hudPalette.isAddedToHudManager
                    && !menuManager.IsLoadingScreenActive()
                    && !brushManager.IsPainting()
                    )
                {
                    return LogicState.IdleStart;
                }
                break;

            case LogicState.Idle:
                // The particle timer advances only here. showParticleEffect is true when the world
                // mouse position differs from the previous one.
                currentTimeBetweenPaintParticles += Time.deltaTime;
                showParticleEffect = inputManager.GetWorldMousePosition() - inputManager.GetLastWorldMousePosition() != Vector3.zero;

                // Checks run in priority order: hide, then the out-of-paint warning, then painting
                // with a color, then painting with Black, which leads into the erase states.
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (hudNoPaintingsLeft.renderer.enabled && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.NoPaintLeftStart;    
                }
                else if (brushManager.IsPainting() && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.PaintStart;
                }
                else if (brushManager.IsPainting())
                {
                    return LogicState.EraseStart;
                }
                break;

            // PaintStart plays the IdleStart clip; once the clip finishes, PaintLoop hides the
            // sprite for the rest of the stroke.
            case LogicState.PaintStart:                
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (!brushManager.IsPainting() || brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
                {
                    // Releasing the brush or switching to Black before the clip ends cancels back
                    // to IdleStart.
                    return LogicState.IdleStart;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.PaintLoop;
                }
                break;

            case LogicState.PaintLoop:                
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (!brushManager.IsPainting() || brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
                {
                    return LogicState.IdleStart;
                }
                break;

            // Uses the same priorities as Idle; with nothing else to act on, it settles into Idle
            // once its clip finishes.
            case LogicState.PaintEnd:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (hudNoPaintingsLeft.renderer.enabled && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.NoPaintLeftStart;
                }
                else if (brushManager.IsPainting() && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.PaintStart;
                }
                if (brushManager.IsPainting())
                {
                    return LogicState.EraseStart;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.Idle;
                }
                break;

            // Entered from Disactivated, from a stroke and after a click. It reacts like Idle and
            // becomes Idle only when its clip ends.
            case LogicState.IdleStart:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (hudNoPaintingsLeft.renderer.enabled && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.NoPaintLeftStart;
                }
                else if (brushManager.IsPainting() && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    return LogicState.PaintStart;
                }
                else if (brushManager.IsPainting())
                {
                    return LogicState.EraseStart;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.Idle;
                }
                break;

            // After the Click clip ends, it goes straight to the loop state that matches the
            // current activity and skips the start clips. The out-of-paint test here ignores the
            // brush color, unlike in the other states.
            case LogicState.ClickStart:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (sprite.IsAnimationDone())
                {
                    if (hudNoPaintingsLeft.renderer.enabled)
                    {
                        return LogicState.NoPaintLeftLoop;
                    }
                    else if (brushManager.IsPainting() && brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                    {
                        return LogicState.PaintLoop;
                    }
                    else if (brushManager.IsPainting())
                    {
                        return LogicState.EraseLoop;
                    }
                    else
                    {
                        return LogicState.IdleStart;
                    }
                }
                break;


            case LogicState.EraseStart:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.EraseLoop;
                }
                break;

            case LogicState.EraseEnd:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.Idle;
                }
                break;

            case LogicState.EraseLoop:
                if (checkState != currentState)
                {
                    return checkState;
                }
                else if (!brushManager.IsPainting() || brushManager.GetSelectedBrushTerrainColor() != TerrainColor.Black)
                {
                    // Leaves the erase loop when painting stops or a non-Black brush is selected;
                    // EraseEnd then returns to Idle directly, not through IdleStart.
                    return LogicState.EraseEnd;
                }
                break;
            
            // The three out-of-paint states skip the visibility check. Only selecting Black (to
            // EraseStart) or the HUD warning turning off (to NoPaintLeftEnd) moves them on.
            case LogicState.NoPaintLeftStart:
                if (brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
                {
                    return LogicState.EraseStart;
                }
                else if (!hudNoPaintingsLeft.renderer.enabled)
                {
                    return LogicState.NoPaintLeftEnd;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.NoPaintLeftLoop;
                }
                break;
                
            case LogicState.NoPaintLeftLoop:
                if (brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
                {
                    return LogicState.EraseStart;
                }
                else if (!hudNoPaintingsLeft.renderer.enabled)
                {
                    return LogicState.NoPaintLeftEnd;
                }
                break;
                
            case LogicState.NoPaintLeftEnd:
                if (brushManager.GetSelectedBrushTerrainColor() == TerrainColor.Black)
                {
                    return LogicState.EraseStart;
                }
                else if (sprite.IsAnimationDone())
                {
                    return LogicState.Idle;
                }
                break;
                
            default:
                break;
        }

        // No transition applies, so the state stays as it is.
        return currentState;
    }

    /// <summary>
    /// Each visible state enables the sprite and plays a clip unless gameWorldManager.hideCursor is
    /// set. In that case the sprite is disabled, but the state still changes, so the machine keeps
    /// running unseen.
    /// </summary>
    protected override void ChangeState(LogicState newState)
    {
        switch (newState)
        {
            case LogicState.Disactivated:
                sprite.Disable();
                break;

            case LogicState.Idle:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("Idle");
                }
                else
                {
                    sprite.Disable();
                }
                // Priming the timer to the full interval lets the first movement in Idle spawn a
                // particle at once: with 0.1, the check 0.1 >= 0.1 already passes.
                currentTimeBetweenPaintParticles = timeBetweenPaintParticles;
                break;

            case LogicState.PaintStart:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    // PaintStart reuses the IdleStart clip, without the two extra arguments.
                    sprite.SetAnimation("IdleStart");
                }
                else
                {
                    sprite.Disable();
                }
                break;

            case LogicState.PaintLoop:
                // The cursor sprite stays hidden for the whole stroke, whatever hideCursor says.
                sprite.Disable();
                break;

            case LogicState.PaintEnd:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    // PaintEnd and IdleStart both play the IdleStart clip with the same two extra
                    // true arguments.
                    sprite.SetAnimation("IdleStart", true, true);
                }
                else
                {
                    sprite.Disable();
                }
                break;
                
            case LogicState.IdleStart:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("IdleStart", true, true);
                }
                else
                {
                    sprite.Disable();
                }
                break;

            case LogicState.ClickStart:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("Click");
                }
                else
                {
                    sprite.Disable();
                }
                break;



            case LogicState.EraseStart:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("EraseStart");
                }
                else
                {
                    sprite.Disable();
                }
                break;

            case LogicState.EraseEnd:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    // EraseEnd reuses the EraseStart clip with the two extra true arguments, just
                    // as NoPaintLeftEnd reuses NoPaintLeftStart.
                    sprite.SetAnimation("EraseStart", true, true);
                }
                else
                {
                    sprite.Disable();
                }
                break;

            case LogicState.EraseLoop:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("EraseLoop");
                }
                else
                {
                    sprite.Disable();
                }
                break;
                
            case LogicState.NoPaintLeftStart:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("NoPaintLeftStart");
                }
                else
                {
                    sprite.Disable();
                }
                break;
                
            case LogicState.NoPaintLeftLoop:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("NoPaintLeftLoop");
                }
                else
                {
                    sprite.Disable();
                }
                break;
                
            case LogicState.NoPaintLeftEnd:
                if (!gameWorldManager.hideCursor)
                {
                    sprite.Enable();                    
                    sprite.SetAnimation("NoPaintLeftStart", true, true);
                }
                else
                {
                    sprite.Disable();
                }
                break;

            default:
                break;
        }

        // Runs for every state, including those the switch ignores.
        base.ChangeState(newState);
    }
    
    /// <summary>
    /// Sets the "_Color" shader property on the cursor's own material and on the particle material.
    /// Unity's renderer.material gives this object its own material instance, while
    /// cursorParticlesMaterial is changed for everything that uses it.
    /// </summary>
    public void SetColor(Color lColor)
    {
		renderer.material.SetColor("_Color", lColor);
        cursorParticlesMaterial.SetColor("_Color", lColor);
    }    
}
