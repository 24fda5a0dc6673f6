using UnityEngine;

/// <summary>
/// Reads the mouse and keyboard and says whether the player may control the game. Escape always reaches the menu
/// manager; the other keys need control, and each mouse button needs control or its own keep flag (a paused game
/// keeps the left button for its menus).
/// </summary>
public class VD_InputManager : VD_Manager {

	// 0.5 moves the world cursor one to one with the mouse.
	public float mouseSpeed = 0.5f;

	private bool canControl;
	private bool canControlMouseLeft;
	private bool canControlMouseRight;
	private VD_MenuManager menuManager;
	private Camera gameCamera;
	private Vector3 cursorPosition;
	private Vector3 lastMousePosition;
	private Vector3 worldMousePosition;
	private Vector3 lastWorldMousePosition;

	public override void Initialize() {
		base.Initialize();

		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		canControl = true;
		ResetMousePosition();
	}

	public void InitializeLevel() {
		VD_GameCamera camera = FindObjectOfType(typeof(VD_GameCamera)) as VD_GameCamera;
		gameCamera = camera != null ? camera.camera : null;
		ResetMousePosition();
	}

	public void UpdateInput() {
		if (Input.GetKeyDown(KeyCode.Escape))
			menuManager.OnESCAction();

		// The world cursor follows the mouse movement scaled by the sensibility, kept on the screen.
		Vector3 mousePosition = Input.mousePosition;
		cursorPosition += (mousePosition - lastMousePosition) * mouseSpeed * 2;
		cursorPosition.x = Mathf.Clamp(cursorPosition.x, 0, Screen.width);
		cursorPosition.y = Mathf.Clamp(cursorPosition.y, 0, Screen.height);
		lastMousePosition = mousePosition;

		lastWorldMousePosition = worldMousePosition;
		worldMousePosition = ScreenToWorld(cursorPosition);
	}

	/// <summary>
	/// Puts the world cursor back under the mouse.
	/// </summary>
	public void ResetMousePosition() {
		cursorPosition = Input.mousePosition;
		lastMousePosition = Input.mousePosition;
		worldMousePosition = ScreenToWorld(cursorPosition);
		lastWorldMousePosition = worldMousePosition;
	}

	private Vector3 ScreenToWorld(Vector3 screenPosition) {
		if (gameCamera == null)
			return screenPosition;

		// On the plane z = 0, where the level's terrain lies.
		return gameCamera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, -gameCamera.transform.position.z));
	}

	public Vector3 GetWorldMousePosition() {
		return worldMousePosition;
	}

	public Vector3 GetLastWorldMousePosition() {
		return lastWorldMousePosition;
	}

	/// <summary>
	/// The mouse in HUD space: the game area without its black borders, in world units from its bottom-left corner.
	/// </summary>
	public Vector3 GetHudMousePosition() {
		VD_ConfigurationManager configuration = VD_ConfigurationManager.GetInstance();
		Vector2 gameSize = configuration.GetGameSize();
		Vector3 mousePosition = Input.mousePosition;

		return new Vector3((mousePosition.x - configuration.GetBlackBorderX()) / configuration.GetScreenWithoutBordersWidth() * gameSize.x,
		                   (mousePosition.y - configuration.GetBlackBorderY()) / configuration.GetScreenWithoutBordersHeight() * gameSize.y, 0);
	}

	public bool CanControl() {
		return canControl;
	}

	public void EnableControl() {
		canControl = true;
	}

	/// <summary>
	/// Takes every control away, the mouse buttons too, until they are given back one by one.
	/// </summary>
	public void DisableControl() {
		canControl = false;
		canControlMouseLeft = false;
		canControlMouseRight = false;
	}

	public void SetCanControlMouseLeft(bool canControl) {
		canControlMouseLeft = canControl;
	}

	public void SetCanControlMouseRight(bool canControl) {
		canControlMouseRight = canControl;
	}

	public bool CanControlMouse(int button) {
		return canControl || (button == 0 ? canControlMouseLeft : canControlMouseRight);
	}

	public bool IsMouseButtonHeld(int button) {
		return CanControlMouse(button) && Input.GetMouseButton(button);
	}

	public float GetMouseWheel() {
		return canControl ? Input.GetAxis("Mouse ScrollWheel") : 0;
	}

	public bool IsLeftPressed() {
		return canControl && (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A));
	}

	public bool IsRightPressed() {
		return canControl && (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D));
	}

	public bool IsJumpPressed() {
		return canControl && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W));
	}

	public bool IsNextColorPressed() {
		return canControl && Input.GetKeyDown(KeyCode.E);
	}

	public bool IsPreviousColorPressed() {
		return canControl && Input.GetKeyDown(KeyCode.Q);
	}

	public float GetMouseSpeed() {
		return mouseSpeed;
	}

	public void SetMouseSpeed(float mouseSpeed) {
		this.mouseSpeed = mouseSpeed;
	}
}
