/*
 * Wraps the PackedSprite on the same object as a graphics component. Initialize fetches the
 * sprite, registers AnimationDone as its completion callback, and records its starting width and
 * height for ResetToDefaultDimensions. Animation requests go through the SetAnimation overloads,
 * which clear animationDone before playing a known animation and set it at once for an unknown
 * name, so IsAnimationDone reports true both after completion and after a bad name. Most methods
 * dereference sprite unchecked, so Initialize must run first.
 */
using UnityEngine;

[RequireComponent( typeof( MeshFilter ) )]
[RequireComponent( typeof( MeshRenderer ) )]
[RequireComponent( typeof( PackedSprite ) )]
public class VD_GraphicsSprite : VD_GraphicsComponent
{
    private		PackedSprite	sprite;
    private		bool			animationDone;
    public		bool			debuggingAnimations;
    private		float			defaultWidth;
    private		float			defaultHeight;
	
	public bool pauseSpriteOnPause = true;
    
	// Start Animation
	public	bool		playAnimOnStart;
	public	string		defaultAnimation;
	
	#region -------------------- Enable / Disable --------------------
	public override void Enable()
	{
        // When a SuperSprite composes this sprite (VD_GraphicsSpriteWithMultipleAtlas sets that
        // flag), visibility is left to the owner; before Initialize, sprite is null and the base
        // still runs.
        if ( sprite == null || !sprite.IsUsedBySuperSprite() ) { base.Enable(); }
    }
	
	public override void Disable()
	{
        if ( sprite == null || !sprite.IsUsedBySuperSprite() ) { base.Disable(); }
    }
	#endregion

    #region -------------------- Pause / Unpause --------------------
	
	public PackedSprite GetSprite() { return sprite; }
	
    public override void Pause()
	{
        base.Pause();
		// The null check lets Pause run before Initialize; with pauseSpriteOnPause false the
		// component pauses but the sprite keeps animating.
		if ( sprite != null && pauseSpriteOnPause ) { sprite.PauseAnim(); }
    }

    public override void Unpause()
	{
        base.Unpause();
        if ( sprite != null && pauseSpriteOnPause ) { sprite.UnpauseAnim(); }
    }
    #endregion
	
	public override void Initialize ()
	{
		base.Initialize();
		
		sprite = GetComponent<PackedSprite>();
        // The callback only sets animationDone, which IsAnimationDone reads.
        sprite.SetAnimCompleteDelegate( new SpriteBase.AnimCompleteDelegate( AnimationDone ) );
        
        // Captured once here; later SetWidth and SetHeight calls do not change these stored
        // defaults.
        defaultWidth = sprite.width;
        defaultHeight = sprite.height;
	}
	
	public void ResetToDefaultDimensions()
	{
		if ( sprite != null )
		{
			SetWidth( defaultWidth );
			SetHeight( defaultHeight );
		}
	}
	
	public virtual void PreReset()
	{
		animationDone = false;
	}
	
	public override	void Reset()
	{
		base.Reset();
		// An unknown defaultAnimation plays nothing but leaves animationDone true.
		if ( playAnimOnStart ) { SetAnimation( defaultAnimation ); }
	}
	
    private void AnimationDone(SpriteBase spriteBase)
    {
        animationDone = true;
    }

    public void SetColor( Color color )
    {
		renderer.material.SetColor( "_Color", color );
	}
	
	public string GetCurrentAnimation()
	{
		// Returns an empty string when no animation is current.
		if ( sprite.GetCurAnim() != null ) 
		{ 
			return  sprite.GetCurAnim().name; 
		}
		
		return string.Empty;
	}
	
	public void SetNextAnimation()
	{
		// Play the next animation
		// First get the index of the next animation
		int index = sprite.GetCurAnim().index + 1;
		// Make sure that index isn't larger than the size of the animations.
		if ( index >= sprite.animations.Length ) { index = 0; }
		// Needs a current animation. Wraps to the first entry: with 4 animations, current index 3
		// gives 4, which becomes 0.
		SetAnimation( sprite.animations[index].name );
	}
	
	public void SetAnimation(string animation)
	{
		// Defaults to facing right with forward playback.
		SetAnimation(animation, true);
	}
	
	public void SetAnimation(string animation, bool isLookingRight)
	{
		SetAnimation(animation, isLookingRight, false); 
	}
	
	public void StopAnimation()
	{
		sprite.StopAnim();
	}
	
	public void SetAnimation(string animation, bool isLookingRight, bool loopReverse)
    {
		// A name the sprite lacks plays nothing and sets animationDone, so code waiting on
		// IsAnimationDone is not left waiting.
		if ( sprite.GetAnim( animation ) != null )
		{
	        animationDone = false;

	        if ( loopReverse )
			{
				sprite.PlayAnimInReverse(animation, !isLookingRight);
			}
			else
			{
				sprite.DoAnim( animation, !isLookingRight );
			}
		}
		else
		{
				animationDone = true;
		}
    }

    public int GetCurrentFrame()
    {
        if ( sprite.GetCurAnim() != null )
        {
            // With no current animation this returns 0, the same as the first frame.
            return sprite.GetCurAnim().GetCurPosition();
        }
        
        return 0;
    }
    
	public bool IsAnimationDone()
    {
        return animationDone;
    }
	
	public float GetWidth()
	{
		return sprite.width;
	}
	
	public void SetWidth( float w )
	{
		sprite.width = w;
	}
	
	public float GetHeight()
	{
		return sprite.height;
	}
	
	public void SetHeight( float h )
	{
		sprite.height = h;
	}
	
	public void SetRandomFrame()
	{
		if ( sprite.GetCurAnim() != null )
        {
			// Random.value can return exactly 1.0, giving the frame count itself, hence the clamp:
			// with 8 frames, 1.0 gives 8, clamped to 7, while 0.5 gives 4.
			int randomFrame = (int)( sprite.GetCurAnim().GetFrameCount() * ( Random.value ));
			
			// Dont let frames equal to the number of frames
			if ( randomFrame >= sprite.GetCurAnim().GetFrameCount() )
			{ randomFrame = sprite.GetCurAnim().GetFrameCount() - 1; }
			
            sprite.SetCurFrame( randomFrame );
        }	
	}
	
	public void SetLastFrame()
	{
		if ( sprite.GetCurAnim() != null )
        {
			// With 8 frames this is index 7; with zero frames it is -1 and is passed on as is.
			int lastFrame = sprite.GetCurAnim().GetFrameCount() - 1;
			
			// Dont let frames equal to the number of frames
			if ( lastFrame >= sprite.GetCurAnim().GetFrameCount() )
			{ lastFrame = sprite.GetCurAnim().GetFrameCount() - 1; }
			
            sprite.SetCurFrame( lastFrame );
        }	
	}
}
