using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the HUD: which elements are on screen, which one has the focus, and what the mouse and the keys press on
/// them this frame. Elements ask it through isElementPressDown, isElementActivated and
/// isElementPressUpAndFingerReleased.
/// </summary>
public class VD_HudManager : VD_Manager {

	public Vector2 halfHudSize;
	public float hudZposition;

	private HudMode hudMode;
	private VD_HudCamera hudCamera;
	private VD_InputManager inputManager;
	private List<VD_HudElement> hudElements = new List<VD_HudElement>();
	private Dictionary<string, VD_HudElement> elementsByName = new Dictionary<string, VD_HudElement>();
	private VD_HudElement focusedHudElement;

	// The element being pressed, by the mouse or by Return on the focus, and what happened to it this frame.
	private VD_HudElement pressedHudElement;
	private bool pressedWithKeyboard;
	private VD_HudElement pressDownHudElement;
	private VD_HudElement activatedHudElement;
	private VD_HudElement releasedHudElement;

	private VD_HudElement clickedHudElement;
	private int clickFrames;
	private int clickFrame;

	private bool keyboardPressed;
	private THudDirections lastDirectionMove;
	private bool navigationDeactivated;
	private int processedFrame = -1;
	private Vector3 lastMousePosition;

	public override void Initialize() {
		base.Initialize();

		hudCamera = FindObjectOfType(typeof(VD_HudCamera)) as VD_HudCamera;
		inputManager = FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager;
		halfHudSize = VD_ConfigurationManager.GetInstance().GetGameSize() / 2;
		hudElements.Clear();
		focusedHudElement = null;
		pressedHudElement = null;
	}

	/// <summary>
	/// A new scene brings its own HUD elements: the ones of the last scene are gone, and the new ones are initialized
	/// (hidden) until a menu adds them.
	/// </summary>
	public void InitializeLevel() {
		halfHudSize = VD_ConfigurationManager.GetInstance().GetGameSize() / 2;
		for (int i = hudElements.Count - 1; i >= 0; i--) {
			if (hudElements[i] == null)
				hudElements.RemoveAt(i);
		}

		foreach (Object o in FindObjectsOfType(typeof(VD_HudElement))) {
			VD_HudElement element = (VD_HudElement) o;
			if (!element.isInitialized)
				element.Initialize();
		}
	}

	public VD_HudCamera GetHudCamera() {
		if (hudCamera == null)
			hudCamera = FindObjectOfType(typeof(VD_HudCamera)) as VD_HudCamera;

		return hudCamera;
	}

	public HudMode GetHudMode() {
		return hudMode;
	}

	public void SetHudMode(HudMode hudMode) {
		this.hudMode = hudMode;
	}

	public VD_HudElement GetHudElement(string hudElementName) {
		VD_HudElement element;
		if (!elementsByName.TryGetValue(hudElementName, out element) || element == null) {
			GameObject go = GameObject.Find(hudElementName);
			element = go != null ? go.GetComponent<VD_HudElement>() : null;
			if (element != null)
				elementsByName[hudElementName] = element;
		}

		return element;
	}

	/// <summary>
	/// True when the element is on the HUD, not merely in the scene.
	/// </summary>
	public bool HasHudElement(string hudElementName) {
		VD_HudElement element = GetHudElement(hudElementName);
		return element != null && element.isAddedToHudManager;
	}

	public void AddHudElement(string hudElementName) {
		VD_HudElement element = GetHudElement(hudElementName);
		if (element == null || element.isAddedToHudManager)
			return;

		if (!element.isInitialized)
			element.Initialize();

		element.isAddedToHudManager = true;
		hudElements.Add(element);
		element.OnAddedToHudManager();
	}

	public void RemoveHudElement(string hudElementName) {
		VD_HudElement element = GetHudElement(hudElementName);
		if (element == null || !element.isAddedToHudManager)
			return;

		element.isAddedToHudManager = false;
		hudElements.Remove(element);

		if (focusedHudElement == element)
			SetFocus((VD_HudElement) null);
		if (pressedHudElement == element)
			pressedHudElement = null;

		element.OnRemovedFromHudManager();
	}

	public void SetFocus(string hudElementName) {
		SetFocus(hudElementName.Length == 0 ? null : GetHudElement(hudElementName));
	}

	private void SetFocus(VD_HudElement element) {
		if (element != null && !element.isAddedToHudManager)
			element = null;
		if (element == focusedHudElement)
			return;

		VD_HudElement oldFocus = focusedHudElement;
		focusedHudElement = element;

		if (oldFocus != null)
			oldFocus.OnUnfocus();
		if (element != null)
			element.OnFocus();
	}

	/// <summary>
	/// Keys and buttons still held from the screen that just ended must not act on the next one: input is ignored until
	/// they are released.
	/// </summary>
	public void InvalidateDeactivateNavigation() {
		navigationDeactivated = true;
		pressedHudElement = null;
	}

	/// <summary>
	/// Whether the last focus move came from a direction key this frame; consuming it lets only one element act on it.
	/// </summary>
	public bool GetKeyboardPressed(bool consume) {
		ProcessInput();
		bool pressed = keyboardPressed;
		if (consume)
			keyboardPressed = false;

		return pressed;
	}

	public THudDirections GetLastDirectionMove() {
		return lastDirectionMove;
	}

	public void DoClick(VD_HudElement element, int frames) {
		clickedHudElement = element;
		clickFrames = frames;
		clickFrame = 0;
	}

	public bool IsPressDown(VD_HudElement element) {
		ProcessInput();
		return pressDownHudElement == element;
	}

	public bool IsActivated(VD_HudElement element) {
		ProcessInput();
		return activatedHudElement == element;
	}

	public bool IsPressUp(VD_HudElement element) {
		ProcessInput();
		return releasedHudElement == element;
	}

	private void Update() {
		if (!canStartUpdating)
			return;

		FollowGameSize();
		ProcessInput();
	}

	/// <summary>
	/// A resolution of another aspect changes the game size: the HUD is laid out again over it.
	/// </summary>
	private void FollowGameSize() {
		Vector2 newHalfHudSize = VD_ConfigurationManager.GetInstance().GetGameSize() / 2;
		if (newHalfHudSize == halfHudSize)
			return;

		halfHudSize = newHalfHudSize;
		foreach (Object o in FindObjectsOfType(typeof(VD_HudElement))) {
			VD_HudElement element = (VD_HudElement) o;
			VD_HudElementTextured textured = element as VD_HudElementTextured;
			if (!element.isInitialized)
				continue;

			if (textured != null)
				textured.RecalculateTransforms();
			else
				element.RecalculateHudQuad();
		}
	}

	/// <summary>
	/// Once a frame, whichever asks first: elements may update before the manager does.
	/// </summary>
	private void ProcessInput() {
		if (processedFrame == Time.frameCount)
			return;

		processedFrame = Time.frameCount;
		pressDownHudElement = null;
		activatedHudElement = null;
		releasedHudElement = null;
		keyboardPressed = false;

		Vector3 hudMouse = inputManager.GetHudMousePosition();
		bool mouseMoved = Input.mousePosition != lastMousePosition;
		lastMousePosition = Input.mousePosition;

		if (clickedHudElement != null) {
			ProcessClick();
			return;
		}

		if (navigationDeactivated) {
			// Only a press begun before the screen changed is held over; a new one counts.
			if ((Input.GetKey(KeyCode.Return) && !Input.GetKeyDown(KeyCode.Return)) || (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)))
				return;
			navigationDeactivated = false;
		}

		// The menu keys go with the left button: a paused game keeps both for its menus.
		if (inputManager.CanControlMouse(0))
			ProcessKeyboard();

		ProcessMouse(hudMouse, mouseMoved);
	}

	private void ProcessClick() {
		clickFrame++;
		if (clickFrame == 1)
			pressDownHudElement = clickedHudElement;

		if (clickFrame < clickFrames) {
			activatedHudElement = clickedHudElement;
		}
		else {
			releasedHudElement = clickedHudElement;
			clickedHudElement = null;
		}
	}

	private void ProcessKeyboard() {
		THudDirections direction = GetDirectionKeyDown();
		if (direction != THudDirections.None && focusedHudElement != null) {
			keyboardPressed = true;
			lastDirectionMove = direction;

			VD_HudButton button = focusedHudElement as VD_HudButton;
			if (button != null)
				button.OnTryToMoveFocus();

			// A sliding bar takes left and right for its own value.
			if (!(focusedHudElement is VD_HudSlidingBar && (direction == THudDirections.Left || direction == THudDirections.Right))) {
				VD_HudElement next = GetNextInDirection(focusedHudElement, direction);
				if (next != null)
					SetFocus(next);
			}
		}

		if (Input.GetKeyDown(KeyCode.Return) && focusedHudElement != null && focusedHudElement.CanBeTouched()) {
			pressedHudElement = focusedHudElement;
			pressedWithKeyboard = true;
			pressDownHudElement = focusedHudElement;
		}

		if (pressedHudElement != null && pressedWithKeyboard) {
			if (Input.GetKey(KeyCode.Return)) {
				activatedHudElement = pressedHudElement;
			}
			else {
				releasedHudElement = pressedHudElement;
				pressedHudElement = null;
			}
		}
	}

	private void ProcessMouse(Vector3 hudMouse, bool mouseMoved) {
		VD_HudElement hovered = GetElementAt(hudMouse);
		if (mouseMoved && hovered != null)
			SetFocus(hovered);

		if (!inputManager.CanControlMouse(0))
			return;

		if (Input.GetMouseButtonDown(0) && hovered != null) {
			pressedHudElement = hovered;
			pressedWithKeyboard = false;
			pressDownHudElement = hovered;
		}

		if (pressedHudElement != null && !pressedWithKeyboard) {
			if (Input.GetMouseButton(0)) {
				if (hovered == pressedHudElement)
					activatedHudElement = pressedHudElement;
			}
			else {
				if (hovered == pressedHudElement)
					releasedHudElement = pressedHudElement;
				pressedHudElement = null;
			}
		}
	}

	private THudDirections GetDirectionKeyDown() {
		if (Input.GetKeyDown(KeyCode.UpArrow))
			return THudDirections.Up;
		if (Input.GetKeyDown(KeyCode.DownArrow))
			return THudDirections.Down;
		if (Input.GetKeyDown(KeyCode.LeftArrow))
			return THudDirections.Left;
		if (Input.GetKeyDown(KeyCode.RightArrow))
			return THudDirections.Right;

		return THudDirections.None;
	}

	/// <summary>
	/// Follows the links in that direction past the elements that can't take the focus now.
	/// </summary>
	private VD_HudElement GetNextInDirection(VD_HudElement element, THudDirections direction) {
		for (int i = 0; i < hudElements.Count + 1 && element != null; i++) {
			element = GetLink(element, direction);
			if (element != null && element.isAddedToHudManager && element.CanBeTouched())
				return element;
		}

		return null;
	}

	private VD_HudElement GetLink(VD_HudElement element, THudDirections direction) {
		switch (direction) {
		case THudDirections.Up:
			return element.mUpHudElement;
		case THudDirections.Down:
			return element.mDownHudElement;
		case THudDirections.Left:
			return element.mLeftHudElement;
		case THudDirections.Right:
			if (element.mRightHudElement != null && element.mRightHudElement.isAddedToHudManager)
				return element.mRightHudElement;
			return element.mRightAuxHudElement;
		default:
			return null;
		}
	}

	/// <summary>
	/// The touchable element under the point, the nearest to the camera where several overlap.
	/// </summary>
	private VD_HudElement GetElementAt(Vector3 hudPoint) {
		VD_HudElement found = null;
		foreach (VD_HudElement element in hudElements) {
			if (element == null)
				continue;

			VD_Quad clickQuad = element.GetClickQuad();
			if (element.CanBeTouched() && clickQuad != null && clickQuad.Contains(hudPoint)
				&& (found == null || clickQuad.center.z < found.GetClickQuad().center.z))
				found = element;
		}

		return found;
	}
}
