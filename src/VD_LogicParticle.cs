/// <summary>
/// A pooled particle effect: it plays its sprite animation once and then waits, disactivated, to be
/// recycled by the world manager's pools.
/// </summary>
public class VD_LogicParticle : VD_Logic {

	public float maxScale;
	public float minScale;
	public string particleAnimation;

	private VD_GraphicsSprite sprite;

	public override void Initialize () {
		base.Initialize();
		sprite = GetComponent<VD_GraphicsSprite>();
	}

	// A reset (a recycle or a level reset) frees the slot at the sprite's own size; StartParticle plays it again.
	public override void Reset () {
		sprite.ResetToDefaultDimensions();
		ChangeState(LogicState.Disactivated);
	}

	public void StartParticle () {
		ChangeState(LogicState.Idle);
	}

	public void FinishParticle () {
		ChangeState(LogicState.Disactivated);
	}

	public LogicState GetCurrentState () {
		return currentState;
	}

	public bool IsActive () {
		return currentState != LogicState.Disactivated;
	}

	protected override LogicState UpdateState () {
		if (currentState == LogicState.Idle && sprite.IsAnimationDone()) {
			return LogicState.Disactivated;
		}
		return currentState;
	}

	protected override void ChangeState (LogicState newState) {
		if (newState == LogicState.Idle) {
			sprite.Enable();
			sprite.SetAnimation(particleAnimation);
		}
		else {
			sprite.Disable();
		}
		base.ChangeState(newState);
	}
}
