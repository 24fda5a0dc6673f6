/// <summary>
/// Textured HUD element that adds no members to its base class.
/// </summary>
public class VD_HudWaitingForPurchase : VD_HudElementTextured {
}
