/*
 * A slider for mouse speed. It is filled from the input manager when added, and each change is
 * written back with SetMouseSpeed. The ball child's mesh shows SelectedBall when forced or
 * touched, and NotSelectedBall otherwise. On the first effects pass after each Reset, menu-mode
 * states set the right auxiliary navigation to the fitting settings back button.
 */
using System;
using UnityEngine;

public class VD_HudSlidingBarMouseSensibility : VD_HudSlidingBar
{
	private VD_InputManager mInputManager;
	protected VD_MenuManager menuManager;
	public UnityEngine.Mesh NotSelectedBall;
	public UnityEngine.Mesh SelectedBall;
	private bool mInit;

	public override void Initialize()
	{
		base.Initialize();
		this.menuManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_MenuManager)) as VD_MenuManager);
		this.mInputManager = (UnityEngine.Object.FindObjectOfType(typeof(VD_InputManager)) as VD_InputManager);
	}

	public override void Reset()
	{
		base.Reset();
		this.mInit = false;
	}

	public override void OnAddedToHudManager()
	{
		// The value is set before the base call, so the bar is added already showing the current
		// speed. It is read through the inherited inputManager field.
		this.SetSlidingBarValue(this.inputManager.GetMouseSpeed());
		base.OnAddedToHudManager();
	}

	protected override void OnUpdateSlidingBarValue(float aSlidingValue)
	{
		// Writes through mInputManager, which is found in Initialize.
		this.mInputManager.SetMouseSpeed(aSlidingValue);
	}

	public override void ApplyHudElementEffects()
	{
		if (!this.mInit)
		{
			// The back target is "SettingsBack" in PauseMinigameSettingsMenu, and
			// "SettingsBackToMainMenu" in other menu-mode states.
			if (this.menuManager.IsMenuMode(this.menuManager.GetGameState()))
			{
				if (this.menuManager.GetGameState() == GameState.PauseMinigameSettingsMenu)
				{
					this.mRightAuxHudElement = this.hudManager.GetHudElement("SettingsBack");
				}
				else
				{
					this.mRightAuxHudElement = this.hudManager.GetHudElement("SettingsBackToMainMenu");
				}
			}
			this.mInit = true;
		}
		// mForceSelectedMesh keeps the highlighted ball even when it is not touched. Each branch
		// looks up the "HudSlidingBarValue" child and its MeshFilter every frame.
		if (this.mForceSelectedMesh)
		{
			base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.SelectedBall;
		}
		else
		{
			if (this.isTouched)
			{
				base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.SelectedBall;
			}
			else
			{
				base.transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = this.NotSelectedBall;
			}
		}
		base.ApplyHudElementEffects();
	}
}
