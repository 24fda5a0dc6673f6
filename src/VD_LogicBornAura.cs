/// <summary>
/// Logic of the aura around the hero (its "BornAura" child) that shows the paint colour.
/// </summary>
public class VD_LogicBornAura : VD_Logic {

	public void ForceToTargetColor () {
		throw new System.NotImplementedException();
	}

	public void SetColor (TerrainColor color) {
		throw new System.NotImplementedException();
	}
}
