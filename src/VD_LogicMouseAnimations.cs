/*
 * Plays a named sprite animation for each of five LogicStates: Idle, Crash, Walk, Attack and
 * DoTransform. UpdateState returns currentState in every case, so the state changes only when
 * ChangeState is invoked. Pause and Unpause are passed on to the sprite.
 */
using UnityEngine;

public class VD_LogicMouseAnimations : VD_Logic 
{
    private VD_GraphicsSprite sprite;
   
    public override void Initialize()
    {      
        sprite = GetComponent<VD_GraphicsSprite>();
        
        base.Initialize();
    }
   	
   	
    public override void Reset()
    {     
        base.Reset();
    }
    
    public override void Pause()
    {
        // The null check lets Pause and Unpause run before Initialize has found a sprite, or on an
        // object that has none.
        if (sprite)
        {
            sprite.Pause();
        }

        base.Pause();
    }

    public override void Unpause()
    {       
        if (sprite)
        {
            sprite.Unpause();
        }
        
        base.Unpause();
    }
    

    protected override LogicState UpdateState()
    {        
        switch (currentState)
        {
            case LogicState.Idle:
                break;

            case LogicState.Crash:
                break;

            case LogicState.Walk:
                break;

            case LogicState.Attack:
                break;
                
            case LogicState.DoTransform:
                break;

            default:
                break;
        }

        return currentState;
    }

    protected override void ChangeState(LogicState newState)
    {
        // Each listed state plays the clip of the same name. Any other state keeps the current
        // animation but is still passed to base.ChangeState.
        switch (newState)
        {
            case LogicState.Idle:
                sprite.SetAnimation("Idle");
                break;

            case LogicState.Crash:
                sprite.SetAnimation("Crash");
                break;

            case LogicState.Walk:
                sprite.SetAnimation("Walk");
                break;

            case LogicState.Attack:
                sprite.SetAnimation("Attack");
                break;
                
            case LogicState.DoTransform:
                sprite.SetAnimation("DoTransform");
                break;

            default:
                break;
        }

        base.ChangeState(newState);
    }
}
