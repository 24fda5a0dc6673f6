/// <summary>
/// The social networks are outside services that are not rebuilt: this manager is a plain stand-in that only takes
/// part in the managers' Initialize/StartUpdating.
/// </summary>
public class VD_SocialNetworkManager : VD_Manager {
}
