using UnityEngine;

/// <summary>
/// One screen of a level, as the camera shows it: a box of the basic game size.
/// </summary>
public class VD_Screen {

	private int number;
	private Vector3 center;
	private Vector2 size;
	private float cameraZ;

	public VD_Screen (int screenNumber, Vector3 screenCenter, Vector2 screenSize, float cameraDepth) {
		number = screenNumber;
		center = screenCenter;
		size = screenSize;
		cameraZ = cameraDepth;
	}

	public int GetNumber () {
		return number;
	}

	public bool Contains (Vector3 position) {
		return Mathf.Abs(position.x - center.x) * 2 <= size.x && Mathf.Abs(position.y - center.y) * 2 <= size.y;
	}

	// Where the camera stands to show this screen: its centre, at the camera's depth.
	public Vector3 CalculateCamPos () {
		return new Vector3(center.x, center.y, cameraZ);
	}

	public Vector3 GetCameraCenter () {
		return center;
	}
}
