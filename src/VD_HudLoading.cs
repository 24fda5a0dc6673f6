/// <summary>
/// Full-screen loading overlay.
/// </summary>
public class VD_HudLoading : VD_HudElement {

	public void ForceShow () {
		throw new System.NotImplementedException();
	}

	public bool IsActive () {
		throw new System.NotImplementedException();
	}

	public bool IsClear () {
		throw new System.NotImplementedException();
	}

	public bool IsOpaque () {
		throw new System.NotImplementedException();
	}

	public void SetColor (LoadingColor color) {
		throw new System.NotImplementedException();
	}

	public void Show (bool show, bool fade) {
		throw new System.NotImplementedException();
	}

	public void SkipFrames (int frames) {
		throw new System.NotImplementedException();
	}
}
