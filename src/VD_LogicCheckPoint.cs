using UnityEngine;

/// <summary>
/// Checkpoint that saves the state and respawns Born. Touched by the hero it becomes the current
/// checkpoint, keeping the hero's form and the camera mode; one with removeAllPaintings then wipes
/// the level's paint in a square that grows from it.
/// </summary>
public class VD_LogicCheckPoint : VD_LogicBornTrigger {

	public bool startingCheckPoint;
	public bool removeAllPaintings;
	public float removePaintingsSpeed = 2000;
	public float removePaintingsDistance = 4000;

	private BornType bornTypeWhenSaved;
	private CameraMode cameraModeWhenSaved;
	private float removedDistance;
	private VD_PhysicsManager physicsManager;

	public override void Initialize () {
		base.Initialize();
		physicsManager = FindObjectOfType(typeof(VD_PhysicsManager)) as VD_PhysicsManager;
	}

	public Vector3 GetRespawnPosition () {
		return transform.position;
	}

	public void SetBornTypeWhenSaved (BornType bornType) {
		bornTypeWhenSaved = bornType;
	}

	public void SetCameraModeWhenSaved (CameraMode cameraMode) {
		cameraModeWhenSaved = cameraMode;
	}

	public CameraMode GetCameraModeWhenSaved () {
		return cameraModeWhenSaved;
	}

	// The hero comes back in the form it had when this checkpoint saved.
	public void RespawnBorn () {
		gameWorldManager.SetBornType(bornTypeWhenSaved);
	}

	// While the paint is being wiped, paint can't go where the wipe already is.
	public bool CanPaintQuadWhenRemovingAllPaintings (VD_Quad paintQuad) {
		return !GetRemovedQuad().Intersects(paintQuad);
	}

	private VD_Quad GetRemovedQuad () {
		return new VD_Quad(transform.position, removedDistance * 2, removedDistance * 2);
	}

	protected override LogicState UpdateState () {
		switch (currentState) {
		case LogicState.Idle:
			if (IsActivated() && gameWorldManager.GetCurrentCheckPoint() != this) {
				return removeAllPaintings ? LogicState.Wake : LogicState.Disactivated;
			}
			break;
		case LogicState.Wake:
			removedDistance += removePaintingsSpeed * Time.deltaTime;
			physicsManager.RemovePaint(GetRemovedQuad());
			gameWorldManager.UpdateCheckPointEffect();
			if (removedDistance >= removePaintingsDistance) return LogicState.Disactivated;
			break;
		case LogicState.Disactivated:
			// A checkpoint passed before is taken again when the hero comes back to it.
			if (IsActivated() && gameWorldManager.GetCurrentCheckPoint() != this) {
				gameWorldManager.SetCurrentCheckPoint(this);
				gameWorldManager.PlayFx("CheckPoint", gameObject);
			}
			break;
		}
		return currentState;
	}

	protected override void ChangeState (LogicState newState) {
		if (currentState == LogicState.Idle && newState != LogicState.Idle) {
			gameWorldManager.SetCurrentCheckPoint(this);
			gameWorldManager.PlayFx("CheckPoint", gameObject);
		}
		if (newState == LogicState.Wake) {
			removedDistance = 0;
			gameWorldManager.StartCheckPointEffect(GetInstanceID(), this);
		}
		else if (currentState == LogicState.Wake) {
			gameWorldManager.EndCheckPointEffect(GetInstanceID());
		}
		base.ChangeState(newState);
	}
}
