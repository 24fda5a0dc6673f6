using UnityEngine;

/// <summary>
/// Slides the level map between the level-select worlds. A side move slides the map one HUD width
/// away and then opens the neighbouring world's selector, whose map stands at the centre.
/// </summary>
public class VD_HudMenuBackgroundController : MonoBehaviour {

	public float defaultTransitionTime = 0.5f;
	// How far a side move slides the map, in design pixels.
	public float moveDistance = 1024;

	protected BackgroundMoveDirection moveDirection = BackgroundMoveDirection.ToCenter;
	protected bool isMoving = false;

	private Vector3 centerPosition;
	private bool hasCenterPosition = false;
	private float currentOffset = 0;
	private float startOffset;
	private float targetOffset;
	private float elapsedTime;
	private float transitionDuration;

	public float CalculateTransitionTimeToReturnToCenter () {
		// The way back takes the share of the default time that the map is away from the centre.
		return defaultTransitionTime * Mathf.Abs(currentOffset) / moveDistance;
	}

	public BackgroundMoveDirection GetBackgroundMoveDirection () {
		return moveDirection;
	}

	public void MoveToCenter (bool force, TransitionInfo transitionInfo, float transitionTime) {
		StartMove(BackgroundMoveDirection.ToCenter, 0, force, transitionTime);
	}

	public void MoveToLeft (bool force, float transitionTime) {
		// The map slides right to bring the world on the left into view.
		StartMove(BackgroundMoveDirection.ToLeftLevel, moveDistance, force, transitionTime);
	}

	public void MoveToRight (bool force, float transitionTime) {
		StartMove(BackgroundMoveDirection.ToRightLevel, -moveDistance, force, transitionTime);
	}

	private void StartMove (BackgroundMoveDirection direction, float offset, bool force, float transitionTime) {
		if (!hasCenterPosition) {
			centerPosition = transform.position;
			hasCenterPosition = true;
		}
		
		moveDirection = direction;
		startOffset = currentOffset;
		targetOffset = offset;
		elapsedTime = 0;
		transitionDuration = transitionTime;
		isMoving = true;
		
		// A forced move skips the animation.
		if (force || transitionTime <= 0)
			FinishMove();
	}

	void Update () {
		if (!isMoving)
			return;
		
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= transitionDuration)
			FinishMove();
		else
			SetOffset(Mathf.Lerp(startOffset, targetOffset, elapsedTime / transitionDuration));
	}

	private void FinishMove () {
		isMoving = false;
		SetOffset(targetOffset);
		
		if (moveDirection == BackgroundMoveDirection.ToCenter)
			return;
		
		// The map is back at the centre before the next world's elements are placed on it.
		int step = moveDirection == BackgroundMoveDirection.ToRightLevel ? 1 : -1;
		moveDirection = BackgroundMoveDirection.ToCenter;
		SetOffset(0);
		
		// Only a selector still on screen changes world, so leaving by Escape during the slide
		// stays left.
		VD_MenuManager menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		GameState state = menuManager.GetGameState();
		if (IsSelectLevelState(state) && IsSelectLevelState(state + step))
			menuManager.SetGameState(state + step);
	}

	private bool IsSelectLevelState (GameState state) {
		return state >= GameState.SelectLevelMenuWorld01 && state <= GameState.SelectLevelMenuWorld05;
	}

	private void SetOffset (float offset) {
		currentOffset = offset;
		transform.position = centerPosition + new Vector3(offset, 0, 0);
	}
}
