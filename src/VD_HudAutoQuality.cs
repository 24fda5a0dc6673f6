using UnityEngine;

/// <summary>
/// Toggle bound to the game world's auto quality setting (the watchdog); the start state mirrors that setting.
/// </summary>
public class VD_HudAutoQuality : VD_HudOnOffToggle
{
	private VD_GameWorldManager mGameWorldManager;

	public override void Initialize()
	{
		base.Initialize();
		this.mGameWorldManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager);
	}

	protected override bool ResetIsOn()
	{
		return this.mGameWorldManager.GetAutoQualityActive();
	}

	protected override void SetOn()
	{
		base.SetOn();
		this.mGameWorldManager.ActivateAutoQuality();
	}

	protected override void SetOff()
	{
		base.SetOff();
		this.mGameWorldManager.DeactivateAutoQuality();
	}
}
