using UnityEngine;

/// <summary>
/// Logic of Born, the hero: it walks left and right and jumps on the input manager's game keys, or
/// walks by itself (auto move); its body is the BornPhysics child, and the hero follows it. Falling
/// out of every screen sends it back to the last checkpoint.
/// </summary>
public class VD_LogicBorn : VD_Logic {

	public float jumpSpeed = 900;

	private VD_Physics physics;
	private VD_LogicBornAura aura;
	private VD_GraphicsSpriteWithMultipleAtlas sprite;
	private VD_InputManager inputManager;
	private VD_ScreenManager screenManager;
	private bool autoMove;
	private MoveDirection autoMoveDirection;
	private bool isLookingRight = true;
	private bool isDying;

	public override void Initialize () {
		base.Initialize();
		physics = transform.FindChild("BornPhysics").GetComponent<VD_Physics>();
		aura = transform.FindChild("BornAura").GetComponent<VD_LogicBornAura>();
		sprite = transform.FindChild("BornSprite").GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		screenManager = FindObjectOfType(typeof(VD_ScreenManager)) as VD_ScreenManager;
	}

	public override void Reset () {
		autoMove = false;
		isDying = false;
		base.Reset();
	}

	public VD_LogicBornAura GetAura () {
		return aura;
	}

	public VD_Physics GetBornPhysics () {
		return physics;
	}

	public VD_Terrain GetCurrentTerrain () {
		return physics.GetCurrentTerrain();
	}

	public void SetAutoMove (bool move, MoveDirection direction) {
		autoMove = move;
		autoMoveDirection = direction;
	}

	public void SetIgnoreObjectCollisions (bool ignore) {
		physics.SetIgnoreObjectCollisions(ignore);
	}

	// Places the hero, its body (enabled again, at the given depth) and its aura at the respawn point, at rest.
	public void SetInitialPosition (Vector3 position) {
		physics.transform.position = position;
		physics.Stop();
		physics.Enable();
		FollowPhysics();
		aura.transform.position = new Vector3(position.x, position.y, aura.transform.position.z);
		Stop();
	}

	public void Stop () {
		autoMove = false;
		physics.velocity.x = 0;
		ChangeState(LogicState.Idle);
	}

	/// <summary>
	/// Once a frame after the physics: the hero takes its body's place, then sets the body's speed
	/// from the keys (or the auto move) and jumps when it stands on something.
	/// </summary>
	public void UpdateBornMovements () {
		FollowPhysics();

		int direction = 0;
		if (autoMove) {
			direction = autoMoveDirection == MoveDirection.Left ? -1 : autoMoveDirection == MoveDirection.Right ? 1 : 0;
		}
		else {
			if (inputManager.IsLeftPressed()) direction--;
			if (inputManager.IsRightPressed()) direction++;
		}
		physics.velocity.x = direction * physics.maxVelocityDefault.x;
		if (direction != 0) isLookingRight = direction > 0;

		if (!autoMove && inputManager.IsJumpPressed() && physics.IsGrounded()) {
			physics.velocity.y = jumpSpeed;
			gameWorldManager.InitParticle(ParticleType.JumpStart, TextAnchor.LowerCenter, transform.position - new Vector3(0, physics.size.y / 2, 0), Quaternion.identity, 1);
			gameWorldManager.PlayFx("Jump", gameObject);
		}

		if (!isDying && !autoMove && screenManager.levelScreens.Count > 0 && screenManager.GetScreenByPosition(transform.position) == null) {
			isDying = true;
			gameWorldManager.ResetAndReturnToLastCheckPoint(true);
		}
	}

	protected override LogicState UpdateState () {
		if (!physics.IsGrounded()) return currentState;
		return physics.velocity.x != 0 ? LogicState.Walk : LogicState.Idle;
	}

	protected override void ChangeState (LogicState newState) {
		sprite.SetAnimation(newState.ToString(), isLookingRight);
		base.ChangeState(newState);
	}

	// The body moves by itself; the hero (and so its sprite) is put where the body is.
	private void FollowPhysics () {
		transform.position = physics.transform.position;
		physics.transform.localPosition = Vector3.zero;
	}
}
