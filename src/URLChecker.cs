/// <summary>
/// Checks that the web build is hosted at an allowed URL (anti-piracy check).
/// </summary>
public class URLChecker {

	public void Initialize (string validURLlist, float maxTimeout) {
		throw new System.NotImplementedException();
	}

	public bool IsLoadingValidURLs () {
		throw new System.NotImplementedException();
	}

	public bool IsPirated (out string url) {
		throw new System.NotImplementedException();
	}

	public void Update () {
		throw new System.NotImplementedException();
	}
}
