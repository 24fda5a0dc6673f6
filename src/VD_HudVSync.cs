using UnityEngine;

/// <summary>
/// Toggle bound to the game world's VSync setting; the start state mirrors that setting.
/// </summary>
public class VD_HudVSync : VD_HudOnOffToggle
{
	private VD_GameWorldManager mGameWorldManager;

	public override void Initialize()
	{
		base.Initialize();
		this.mGameWorldManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager);
	}

	protected override bool ResetIsOn()
	{
		return this.mGameWorldManager.GetVSyncActive();
	}

	protected override void SetOn()
	{
		base.SetOn();
		this.mGameWorldManager.ActivateVSync();
	}

	protected override void SetOff()
	{
		base.SetOff();
		this.mGameWorldManager.DeactivateVSync();
	}
}
