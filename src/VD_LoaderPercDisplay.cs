using UnityEngine;

/// <summary>
/// Streams the loading progress into a text percentage and a bar, and loads "Menu" as soon as it
/// can. In the web player it waits for the domain-list check first.
/// </summary>
public class VD_LoaderPercDisplay : MonoBehaviour {
	
	private VD_LoadingBar loadingBar;
	
	//Name of the level to load.
	public string mLevelToLoad = "Menu";

	/// <summary>
	/// Progress already streamed at Start. The bar is rescaled from this value, so it starts at 0
	/// whatever was cached.
	/// </summary>
	private float initialPerc = 0.0f;

	//Minimal margin of change
	public float minMargin=0.5f;

	// Number of seconds waiting without change will assume something went wrong and terminate.
	public float maxTimeLoading = 20.0f;

	//Used for counting...
	private float timerSinceLastChange = 0.0f;
	private float lastPercentageLoaded = 0.0f;

	//In game log of whats going on
	GameObject debugLog = null;
	
	public string validURLlist = "http://loader-check.example/validurls";
	//some public http server/script to get the list of valid domains for running the game. (plain text).
	
	private URLChecker urlChecker;

	// Use this for initialization
	void Start () {
		
		//unsyc call to the server to check urls
		if (Application.isWebPlayer) {
			
			urlChecker = new URLChecker();
			
			//-1 = default timeout
			urlChecker.Initialize (validURLlist, -1);
		}
		
		
		this.GetComponent<TextMesh>().text = "";
		loadingBar = GameObject.Find ("LoadingBar").GetComponent<VD_LoadingBar>();
		// GetStreamProgressForLevel returns a value from 0 to 1. lastPercentageLoaded is kept on a
		// scale of 0 to 100, the same scale as minMargin.
		initialPerc=Application.GetStreamProgressForLevel(mLevelToLoad);

		timerSinceLastChange=0;
		lastPercentageLoaded=Application.GetStreamProgressForLevel(mLevelToLoad)*100.0f;
		
		
		
		debugLog = GameObject.Find ("DebugLog");
		debugLog.GetComponent<TextMesh>().text = "debuglog";
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Application.isWebPlayer) {
			urlChecker.Update();
		}
		
		// Outside the web player urlChecker is never created. The isWebPlayer test must come first
		// so that urlChecker is never touched there.
		if (!Application.isWebPlayer || !urlChecker.IsLoadingValidURLs()) {
			
			string pirateCheck = "";
			
			//if url not valid and web gets blocked..
			if (Application.isWebPlayer && urlChecker.IsPirated (out pirateCheck)) {
				
				this.GetComponent<TextMesh>().text = pirateCheck;
				
				return;
			}
			
			
			
			float Currentpercentage = Application.GetStreamProgressForLevel(mLevelToLoad)*100.0f;
			
			
			//print full
			if (Application.GetStreamProgressForLevel(mLevelToLoad) == 1.0f) {
				this.GetComponent<TextMesh>().text = "100%";
			}
			else {
				int intPercFormat = (int) Currentpercentage;
				this.GetComponent<TextMesh>().text = intPercFormat.ToString()+"%";
			}

			//Check if the loading is normal... the time counts from the last change over minMargin.
			if (Mathf.Abs(Currentpercentage-lastPercentageLoaded)>minMargin) {
				timerSinceLastChange=0.0f;
				lastPercentageLoaded=Currentpercentage;
			}
			else
				timerSinceLastChange+=Time.deltaTime;

			//If the loading got stuck, simply exit
			if (timerSinceLastChange > maxTimeLoading)
			{
				// Clamped so the value stays bounded while the error message is shown.
				timerSinceLastChange = maxTimeLoading;
				this.GetComponent<TextMesh>().text = "Error: please, reload application";
				return;
			}

			//Set the loading bar percentage
			if (initialPerc!=1f) {
				loadingBar.SetPerc((Application.GetStreamProgressForLevel(mLevelToLoad)-initialPerc)/(1f-initialPerc));
			}
			else {
				loadingBar.SetPerc(1f);
			}

			//load level				
			LoadLevelIfPossible(mLevelToLoad);
		}
		else {
			this.GetComponent<TextMesh>().text = "Security Check";
		}
	}

	void LoadLevelIfPossible(string levelname) {
		if (Application.CanStreamedLevelBeLoaded(levelname)){
			Application.LoadLevel(levelname);
		}
	}
}
