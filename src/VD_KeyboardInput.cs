/// <summary>
/// On-screen keyboard for typing a profile name.
/// </summary>
public class VD_KeyboardInput {

	public bool FinishedReadingInput () {
		throw new System.NotImplementedException();
	}

	public string GetInput () {
		throw new System.NotImplementedException();
	}

	public void Hide () {
		throw new System.NotImplementedException();
	}

	public void Initialize (VD_InputManager inputManager) {
		throw new System.NotImplementedException();
	}

	public void Reset () {
		throw new System.NotImplementedException();
	}

	public void Show (bool show, int maxCharacters) {
		throw new System.NotImplementedException();
	}

	public void UpdateKeyboardInput () {
		throw new System.NotImplementedException();
	}
}
