/// <summary>
/// Runs a minigame: its score, trophy and finish.
/// </summary>
public class VD_MiniGameController : VD_Manager {

	public int mBronzeMedalPoints;

	public int GetPuntuation () {
		throw new System.NotImplementedException();
	}

	public void HideTrophy () {
		throw new System.NotImplementedException();
	}

	public void ShowTrophy () {
		throw new System.NotImplementedException();
	}

	public void SpawnFinish () {
		throw new System.NotImplementedException();
	}

	public override bool IsMinigameController () {
		throw new System.NotImplementedException();
	}
}
