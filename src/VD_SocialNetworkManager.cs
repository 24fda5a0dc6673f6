/// <summary>
/// Connects the game to social networks.
/// </summary>
public class VD_SocialNetworkManager : VD_Manager {
}
