using UnityEngine;

/// <summary>
/// Toggle bound to the game world's HD textures setting; the start state mirrors that setting.
/// </summary>
public class VD_HudHDTextures : VD_HudOnOffToggle
{
	private VD_GameWorldManager mGameWorldManager;

	public override void Initialize()
	{
		base.Initialize();
		this.mGameWorldManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager);
	}

	protected override bool ResetIsOn()
	{
		return this.mGameWorldManager.GetHDTexturesActive();
	}

	protected override void SetOn()
	{
		base.SetOn();
		this.mGameWorldManager.ActivateHDTextures();
	}

	protected override void SetOff()
	{
		base.SetOff();
		this.mGameWorldManager.DeactivateHDTextures();
	}
}
