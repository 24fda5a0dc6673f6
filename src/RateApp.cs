/// <summary>
/// Asks the player to rate the game.
/// </summary>
public class RateApp {

	public void Initialize (VD_GameWorldManager gameWorldManager, VD_ProfileManager profileManager) {
		throw new System.NotImplementedException();
	}

	public void RateAppPetition () {
		throw new System.NotImplementedException();
	}
}
