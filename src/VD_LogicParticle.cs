/// <summary>
/// A pooled particle effect.
/// </summary>
public class VD_LogicParticle : VD_Logic {

	public float maxScale;
	public float minScale;
	public string particleAnimation;

	public void FinishParticle () {
		throw new System.NotImplementedException();
	}

	public LogicState GetCurrentState () {
		throw new System.NotImplementedException();
	}

	public bool IsActive () {
		throw new System.NotImplementedException();
	}

	public void StartParticle () {
		throw new System.NotImplementedException();
	}
}
