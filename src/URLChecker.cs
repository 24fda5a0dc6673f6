using UnityEngine;

/// <summary>
/// Checks that the web build is hosted at an allowed URL (anti-piracy check). The list of valid
/// domains, one a line, is fetched from validURLlist and the page's host must be on it. A list that
/// cannot be read or does not arrive within the timeout counts as a failed check.
/// </summary>
public class URLChecker {

	// Seconds to wait for the list when the caller passes a negative timeout.
	private const float defaultTimeout = 10.0f;

	private WWW www;
	private float timeout;
	private float elapsedTime;
	private bool isLoading;
	private string[] validURLs;

	public void Initialize (string validURLlist, float maxTimeout) {
		timeout = maxTimeout < 0 ? defaultTimeout : maxTimeout;
		elapsedTime = 0;
		validURLs = null;
		isLoading = true;
		www = new WWW(validURLlist);
	}

	public bool IsLoadingValidURLs () {
		return isLoading;
	}

	/// <summary>
	/// True until the list has arrived and holds the page's host; url tells why.
	/// </summary>
	public bool IsPirated (out string url) {
		string host = GetHost(Application.absoluteURL);
		
		if (validURLs == null) {
			url = isLoading ? "Security Check" : "Could not check the URL " + host;
			return true;
		}
		
		for (int i = 0; i < validURLs.Length; i++) {
			// A page without a host (a local file) is never valid, so a blank line matches nothing.
			if (host.Length > 0 && string.Compare(validURLs[i].Trim(), host, true) == 0) {
				url = string.Empty;
				return false;
			}
		}
		
		url = "Invalid URL " + host;
		return true;
	}

	public void Update () {
		if (!isLoading)
			return;
		
		elapsedTime += Time.deltaTime;
		if (www.isDone) {
			isLoading = false;
			if (www.error == null)
				validURLs = www.text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
		}
		else if (elapsedTime > timeout) {
			// The list never came, so it stays missing.
			isLoading = false;
		}
	}

	private string GetHost (string pageURL) {
		System.Uri uri;
		return System.Uri.TryCreate(pageURL, System.UriKind.Absolute, out uri) ? uri.Host : pageURL;
	}
}
