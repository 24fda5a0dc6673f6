using UnityEngine;

/// <summary>
/// Holds the screen configuration: resolutions, game size and black borders.
/// </summary>
public class VD_ConfigurationManager {

	private static VD_ConfigurationManager instance;

	// The design size every level and HUD is authored at: one world unit is one design pixel.
	private static readonly Vector2 basicGameSize = new Vector2(1024, 768);

	private bool usingBlackBorders;
	private int currentIndexResolution;

	public static VD_ConfigurationManager GetInstance () {
		if (instance == null) {
			instance = new VD_ConfigurationManager();
		}
		return instance;
	}

	public Resolution[] GetResolutions () {
		return Screen.resolutions;
	}

	public int GetCurrentIndexResolution () {
		return currentIndexResolution;
	}

	public void ApplyResolution (int resolutionIndex) {
		Screen.SetResolution(GetResolutions()[resolutionIndex].width, GetResolutions()[resolutionIndex].height, Screen.fullScreen);
		UpdateResolution();
	}

	/// <summary>
	/// Takes in the screen manager's border setting and the screen size: the current index is the
	/// offered resolution matching the screen (0 when none does), and both cameras show the game
	/// height.
	/// </summary>
	public void UpdateResolution () {
		VD_ScreenManager screenManager = Object.FindObjectOfType(typeof(VD_ScreenManager)) as VD_ScreenManager;
		usingBlackBorders = screenManager.usingBlackBorders;

		currentIndexResolution = 0;
		for (int i = 0; i < GetResolutions().Length; i++) {
			if (GetResolutions()[i].width == Screen.width && GetResolutions()[i].height == Screen.height) {
				currentIndexResolution = i;
			}
		}

		float orthographicSize = GetGameSize().y / 2;
		(Object.FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera).camera.orthographicSize = orthographicSize;
		(Object.FindObjectOfType(typeof(VD_HudCamera)) as VD_HudCamera).camera.orthographicSize = orthographicSize;
	}

	public Vector2 GetBasicGameSize () {
		return basicGameSize;
	}

	// The visible area in world units: always the basic height, as wide as the screen without borders.
	public Vector2 GetGameSize () {
		return new Vector2(basicGameSize.y * GetScreenWithoutBordersWidth() / GetScreenWithoutBordersHeight(), basicGameSize.y);
	}

	// With black borders the game keeps the basic aspect inside the screen; without, it uses all of it.
	public float GetScreenWithoutBordersWidth () {
		if (usingBlackBorders) {
			return Mathf.Min(Screen.width, Screen.height * basicGameSize.x / basicGameSize.y);
		}
		return Screen.width;
	}

	public float GetScreenWithoutBordersHeight () {
		if (usingBlackBorders) {
			return Mathf.Min(Screen.height, Screen.width * basicGameSize.y / basicGameSize.x);
		}
		return Screen.height;
	}

	public float GetBlackBorderX () {
		return (Screen.width - GetScreenWithoutBordersWidth()) / 2;
	}

	public float GetBlackBorderY () {
		return (Screen.height - GetScreenWithoutBordersHeight()) / 2;
	}

	public int GetScreenWidth () {
		return Screen.width;
	}

	public int GetScreenHeight () {
		return Screen.height;
	}

	public bool GetFullscreen () {
		return Screen.fullScreen;
	}
}
