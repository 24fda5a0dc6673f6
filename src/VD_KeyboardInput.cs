using UnityEngine;

/// <summary>
/// Reads a profile name from the keyboard: the characters typed each frame, Backspace deletes the
/// last one and Return finishes.
/// </summary>
public class VD_KeyboardInput {

	private VD_InputManager inputManager;
	private string input = string.Empty;
	private int maxCharacters;
	private bool isShown;
	private bool isFinished;

	public void Initialize (VD_InputManager inputManager) {
		this.inputManager = inputManager;
		Reset();
	}

	public void Reset () {
		input = string.Empty;
		isFinished = false;
	}

	public void Show (bool show, int maxCharacters) {
		Reset();
		isShown = show;
		this.maxCharacters = maxCharacters;
	}

	public void Hide () {
		isShown = false;
	}

	// Typing counts only while the keyboard is shown and the player has control, as the menu keys.
	public void UpdateKeyboardInput () {
		if (!isShown || !inputManager.CanControl()) {
			return;
		}
		foreach (char c in Input.inputString) {
			// Control characters come as key presses below.
			if (!char.IsControl(c) && input.Length < maxCharacters) {
				input += c;
			}
		}
		if (Input.GetKeyDown(KeyCode.Backspace) && input.Length > 0) {
			input = input.Substring(0, input.Length - 1);
		}
		if (Input.GetKeyDown(KeyCode.Return)) {
			isFinished = true;
		}
	}

	public string GetInput () {
		return input;
	}

	// An empty name is reported once and reading goes on, so the name screens can wait for a name.
	public bool FinishedReadingInput () {
		bool finished = isFinished;
		if (input.Length == 0) {
			isFinished = false;
		}
		return finished;
	}
}
