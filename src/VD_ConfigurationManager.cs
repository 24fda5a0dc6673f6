using UnityEngine;

/// <summary>
/// Holds the screen configuration: resolutions, game size and black borders.
/// </summary>
public class VD_ConfigurationManager {

	public void ApplyResolution (int resolutionIndex) {
		throw new System.NotImplementedException();
	}

	public Vector2 GetBasicGameSize () {
		throw new System.NotImplementedException();
	}

	public float GetBlackBorderX () {
		throw new System.NotImplementedException();
	}

	public float GetBlackBorderY () {
		throw new System.NotImplementedException();
	}

	public int GetCurrentIndexResolution () {
		throw new System.NotImplementedException();
	}

	public bool GetFullscreen () {
		throw new System.NotImplementedException();
	}

	public Vector2 GetGameSize () {
		throw new System.NotImplementedException();
	}

	public static VD_ConfigurationManager GetInstance () {
		throw new System.NotImplementedException();
	}

	public Resolution[] GetResolutions () {
		throw new System.NotImplementedException();
	}

	public int GetScreenHeight () {
		throw new System.NotImplementedException();
	}

	public int GetScreenWidth () {
		throw new System.NotImplementedException();
	}

	public float GetScreenWithoutBordersHeight () {
		throw new System.NotImplementedException();
	}

	public float GetScreenWithoutBordersWidth () {
		throw new System.NotImplementedException();
	}

	public void UpdateResolution () {
		throw new System.NotImplementedException();
	}
}
