/*
 * Moves the level camera toward the screen the hero is on, and on request points the paintings
 * camera and quad at a fresh render texture. Initialize must run before UpdateCamera, which needs
 * the screen and world managers that Initialize finds. Each UpdateCamera call moves at most
 * followSpeed times deltaTime: at 3000 and 1/60 s that is 50 units per frame. ForceCameraPos, by
 * contrast, jumps at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera that shows the level's screens: in FollowScreen mode it slides to the screen the hero is
/// on. It carries the paintings render target.
/// </summary>
public class VD_GameCamera : MonoBehaviour {

	public float followSpeed = 3000;

	private CameraMode cameraMode;
	private bool isPaused;
	private List<GameObject> voidObjects;
	private VD_ScreenManager screenManager;
	private VD_GameWorldManager gameWorldManager;

	public void Initialize () {
		screenManager = FindObjectOfType(typeof(VD_ScreenManager)) as VD_ScreenManager;
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		voidObjects = new List<GameObject>();
		cameraMode = CameraMode.FollowScreen;
		isPaused = false;
	}

	public void UpdateCamera () {
		// No move while paused, outside FollowScreen mode, in menu mode or with no hero in the
		// world.
		if (isPaused || cameraMode != CameraMode.FollowScreen || gameWorldManager.isMenuMode || gameWorldManager.GetBorn() == null) return;
		Vector3 target = screenManager.CalculateScreenByPosition(gameWorldManager.GetBornPosition(), true).CalculateCamPos();
		transform.position = Vector3.MoveTowards(transform.position, target, followSpeed * Time.deltaTime);
	}

	public void ForceCameraPos (Vector3 position) {
		// Only x and y are taken; the camera keeps its own z.
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}

	public void ChangeCameraMode (CameraMode mode, bool createStuffForCameraMode) {
		cameraMode = mode;
	}

	public void DestroyVoidObjects () {
		foreach (GameObject go in voidObjects) Destroy(go);
		voidObjects.Clear();
	}

	public CameraMode GetCameraMode () {
		return cameraMode;
	}

	public Orientation GetOrientation () {
		// A square view, aspect 1, counts as landscape.
		return camera.aspect >= 1 ? Orientation.Landscape : Orientation.Portrait;
	}

	public void Pause () {
		isPaused = true;
	}

	public void Unpause () {
		isPaused = false;
	}

	public void SetRTTat1024 () {
		SetRenderTexture(1024);
	}

	public void SetRTTat2048 () {
		SetRenderTexture(2048);
	}

	// The paintings camera draws into the texture that the Paintings quad shows.
	private void SetRenderTexture (int size) {
		// Each call makes a new square texture with a 24-bit depth buffer; the camera needs
		// children named PaintingsCamera and Paintings.
		RenderTexture texture = new RenderTexture(size, size, 24);
		transform.FindChild("PaintingsCamera").camera.targetTexture = texture;
		transform.FindChild("Paintings").renderer.material.mainTexture = texture;
	}
}
