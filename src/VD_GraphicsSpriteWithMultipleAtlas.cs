/*
 * Drives a SuperSprite together with the PackedSprite children it draws from. Initialize finds the
 * SuperSprite, registers its completion callback, then scans the direct children into subSprites
 * and flags each as used by a SuperSprite, which VD_GraphicsSprite checks before enabling or
 * disabling itself; base.Initialize runs last. Animation calls go to the SuperSprite, while the
 * material setters apply the same value to every child renderer. Width and height come from
 * inspector fields rather than from the sprites.
 */
using UnityEngine;

[RequireComponent( typeof( SuperSprite ) )]
[RequireComponent( typeof( MeshRenderer ) )]
[RequireComponent( typeof( MeshFilter ) )]
public class VD_GraphicsSpriteWithMultipleAtlas : VD_GraphicsComponent
{
    private		SuperSprite sprite;
    private		bool		animationDone;
    public		bool		debuggingAnimations;
	
    private		PackedSprite[]	subSprites;

	/// <summary>
	/// Returned by GetWidth and GetHeight exactly as set; nothing here updates them from the
	/// sprites.
	/// </summary>
	public		float		spriteWidth;
	public		float		spriteHeight;
	
	// Start Animation
	public	bool		playAnimOnStart;
	public	string		defaultAnimation;

    public float GetWidth() { return spriteWidth; }

    public float GetHeight() { return spriteHeight; }
	
	public SuperSprite GetSprite() { return sprite; }
		
	#region -------------------- Public Enable / Disable Functions --------------------
	public override void Enable()
	{
		// Sets the flag directly instead of calling base.Enable; every child sprite object is
		// deactivated, then the SuperSprite's default animation plays when it is configured to.
		isEnabled = true;
		
		if ( subSprites != null )
        {
        	for ( int i = 0; i < subSprites.Length; ++i )
        	{
				subSprites[i].gameObject.active = false;
			}
		}
		
		if ( sprite.playDefaultAnimOnStart ) 
		{ 
			sprite.PlayAnim( sprite.defaultAnim, false ); 
		}
    }
	
	public override void Disable()
	{
		// Like Enable, this bypasses base.Disable and deactivates each child sprite object.
		isEnabled = false;
		
		if ( subSprites != null )
        {
        	for ( int i = 0; i < subSprites.Length; ++i )
        	{
				subSprites[i].gameObject.active = false;
			}
		}
    }
	#endregion
	
	#region -------------------- Public Pause / Unpause --------------------
	public override void Pause()
	{
        base.Pause();
        // No null check, so Pause and Unpause need Initialize to have run.
        sprite.PauseAnim();
    }

    public override void Unpause()
	{
        base.Unpause();
        sprite.UnpauseAnim();
    }
	#endregion
	
	public void ReverseAnimation( bool reverse )
	{
		// Needs a current animation.
		sprite.GetCurAnim().PlayInReverse( reverse );
	}
	
	private void InitSubspriteVector()
	{
		// Two passes: count the children with a PackedSprite, allocate exactly that many slots,
		// then fill them. Children [PackedSprite, plain object, PackedSprite] give a two-slot
		// array. Only direct children are scanned.
		int l = 0;
		
		for ( int i = 0; i < transform.GetChildCount(); i ++ )
        {
        	if ( transform.GetChild( i ).GetComponent<PackedSprite>() != null )
        	{
				l ++;
			}
		}
		
		subSprites = new PackedSprite[l];
		
		l = 0;
		
		for ( int i = 0; i < transform.GetChildCount(); i ++ )
        {
        	if ( transform.GetChild( i ).GetComponent<PackedSprite>() != null )
        	{
				subSprites[l] = transform.GetChild( i ).GetComponent<PackedSprite>();
				subSprites[l].SetUsedBySuperSprite( true );
				l ++;
			}
		}   
	}
	
	public override void Initialize ()
	{
		sprite = GetComponent<SuperSprite>();
		sprite.SetAnimCompleteDelegate( new SuperSprite.AnimCompleteDelegate( AnimationDone ) );
		
		InitSubspriteVector();
		
		// Runs after sprite and subSprites are set, unlike VD_GraphicsSprite, which calls the base
		// first.
		base.Initialize();
	}

    public override bool IsAutomaticallyActivated() { return true; }
    
	public override	void Reset()
	{
		base.Reset();
		// Forces the flag back to true after the base reset, whatever that reset did.
		isEnabled = true;
		
		if ( playAnimOnStart ) { SetAnimation( defaultAnimation ); }
	}
	
	public virtual void PreReset()
	{
		animationDone = false;
	}
	
    private void AnimationDone( SuperSprite spriteBase )
    {
        animationDone = true;
    }
	
	public string GetCurrentAnimation()
	{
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
		// Needs a current animation; wraps like VD_GraphicsSprite, so the last index goes back to
		// 0.
		SetAnimation( sprite.animations[index].name );
	}

    public void SetColor(Color color)
    {
        SetColor("_Color", color);
    }

    public void SetColor(string colorName, Color color)
    {
        // Needs subSprites from Initialize; with no child sprites the loop does nothing. SetFloat
        // and SetTextureOffset follow the same pattern.
        for ( int i = 0; i < subSprites.Length; ++i )
        { subSprites[i].renderer.material.SetColor( colorName, color ); }
    }
	
	public void SetFloat( string floatName, float f )
	{
		for ( int i = 0; i < subSprites.Length; ++i )
        { subSprites[i].renderer.material.SetFloat( floatName, f ); }
    }

    public void SetTextureOffset( string textureName, Vector2 textureOffset )
    {
        for ( int i = 0; i < subSprites.Length; ++i )
        { subSprites[i].renderer.material.SetTextureOffset( textureName, textureOffset ); }
    }
	
	public void SetAnimation(string animation)
	{
		SetAnimation(animation, true);
	}
	
	public void SetAnimation(string animation, bool isLookingRight)
	{
		SetAnimation(animation, isLookingRight, false); 
	}
	
	public void SetAnimation(string animation, bool isLookingRight, bool loopReverse)
    {
		// An unknown name plays nothing and sets animationDone instead.
		if ( sprite.GetAnim( animation ) != null )
		{
	        animationDone = false;

	        if ( loopReverse )
			{
				sprite.PlayAnimInReverse(animation, !isLookingRight);
			}
			else
			{
				sprite.PlayAnim( animation, !isLookingRight );
			}
			
			// After either play call, the current animation's inversion is set to the same negated
			// direction passed to it.
			sprite.GetCurAnim().SetInverted( !isLookingRight );
		}
		else
		{
				animationDone = true;
		}
    }

    public int GetCurrentFrame()
    {
        // Unlike the VD_GraphicsSprite version, there is no fallback to 0, so a current animation
        // must exist.
        return sprite.GetCurAnim().GetCurrentPosition();
    }
    
	public bool IsAnimationDone()
    {
        return animationDone;
    }
	
	public void SetRandomFrame()
	{
		if ( sprite.GetCurAnim() != null )
        {
			// Same clamp as VD_GraphicsSprite: Random.value of exactly 1.0 would give the frame
			// count, one past the last index.
			int randomFrame = (int)( sprite.GetCurAnim().GetFrameCount() * ( Random.value ));
			
			// Dont let frames equal to the number of frames
			if ( randomFrame >= sprite.GetCurAnim().GetFrameCount() )
			{ randomFrame = sprite.GetCurAnim().GetFrameCount() - 1; }
			
            // The frame is set on the current animation rather than on the SuperSprite.
            sprite.GetCurAnim().SetCurFrame( randomFrame );
        }	
	}
	
	public void SetFrame( int aFrame )
	{
		// Out-of-range frames are ignored: with 6 frames, -1 and 6 do nothing while 5 is applied.
		// A current animation must exist.
		if ( aFrame >= 0 
			 && aFrame < sprite.GetCurAnim().GetFrameCount() )
		{
			Debug.Log(aFrame);
			sprite.GetCurAnim().SetCurFrame( aFrame );
		}
	}
}
