using UnityEngine;

/// <summary>
/// Runs a minigame: its score, trophy and finish. The minigame's own play is not in this code: its points are set
/// on mPoints (as the inspector would), and the minigame ends when mTimeLimit seconds of play have passed.
/// The trophy HUD elements are named "BronzeTrophy", "SilverTrophy" and "GoldTrophy".
/// </summary>
public class VD_MiniGameController : VD_Manager {

	public int mBronzeMedalPoints;
	public int mSilverMedalPoints;
	public int mGoldMedalPoints;
	public int mPoints;
	public float mTimeLimit = 60.0f;
	public ExtrasUnviewedMinigameEvents mMinigame;

	private VD_MenuManager menuManager;
	private VD_HudManager hudManager;
	private VD_ProfileManager profileManager;
	private float elapsedTime;

	// The level loader knows only the shared managers, so the controller starts itself.
	void Start () {
		Initialize();
		StartUpdating();
	}

	public override void Initialize () {
		base.Initialize();
		menuManager = FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager;
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		profileManager = FindObjectOfType(typeof(VD_ProfileManager)) as VD_ProfileManager;
		menuManager.InitializeMinigameController();
		// Playing a minigame is seeing it: it no longer counts as new content in the Extras menu.
		(FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager).RemoveUnviewedMinigameHappened(mMinigame);
		elapsedTime = 0.0f;
	}

	// Sent by the world manager's level reset: the minigame starts again.
	public void Reset () {
		elapsedTime = 0.0f;
	}

	void Update () {
		// The time runs only while the minigame is played, not paused or finished.
		if (canStartUpdating && menuManager.GetGameState() == GameState.Minigame) {
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= mTimeLimit) {
				menuManager.SetGameState(GameState.MinigameFinish);
			}
		}
	}

	public int GetPuntuation () {
		return mPoints;
	}

	// The best medal the points reach; empty below bronze.
	private string GetTrophy () {
		if (mPoints >= mGoldMedalPoints) {
			return "Gold";
		}
		if (mPoints >= mSilverMedalPoints) {
			return "Silver";
		}
		if (mPoints >= mBronzeMedalPoints) {
			return "Bronze";
		}
		return string.Empty;
	}

	public void HideTrophy () {
		hudManager.RemoveHudElement("BronzeTrophy");
		hudManager.RemoveHudElement("SilverTrophy");
		hudManager.RemoveHudElement("GoldTrophy");
	}

	public void ShowTrophy () {
		if (GetTrophy() != string.Empty) {
			hudManager.AddHudElement(GetTrophy() + "Trophy");
		}
	}

	// The finish shows the points; a score above the profile's record for this minigame (the scene's name) becomes the
	// record, with its trophy.
	public void SpawnFinish () {
		(hudManager.GetHudElement("FinalScore") as VD_HudText).SetText(GetPuntuation().ToString());
		string minigame = Application.loadedLevelName;
		if (mPoints > profileManager.GetMinigamePoints(minigame)) {
			profileManager.SetMinigamePoints(minigame, mPoints);
			profileManager.SetMinigameTrophy(minigame, GetTrophy());
			profileManager.SaveGame();
			hudManager.AddHudElement("NewRecordLabel");
		}
	}

	public override bool IsMinigameController () {
		return true;
	}
}
