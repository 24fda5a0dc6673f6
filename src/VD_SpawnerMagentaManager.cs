/// <summary>
/// Handles the magenta spawners of a level.
/// </summary>
public class VD_SpawnerMagentaManager {

	public void Initialize () {
		throw new System.NotImplementedException();
	}

	public void InitializeLevel () {
		throw new System.NotImplementedException();
	}

	public void Reset () {
		throw new System.NotImplementedException();
	}
}
