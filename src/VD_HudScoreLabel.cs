/*
 * A label whose text depends on the minigame score: it shows "congratulations" at or above the
 * bronze medal points, otherwise "trymore".
 */
using System;
using UnityEngine;

public class VD_HudScoreLabel : VD_HudText
{
	private VD_MiniGameController miniGameController;

	public override void Initialize()
	{
		base.Initialize();
		this.miniGameController = (VD_MiniGameController)UnityEngine.Object.FindObjectOfType(typeof(VD_MiniGameController));
	}

	public override void OnAddedToHudManager()
	{
		// textID is set before the base call so that the base loads the chosen entry; a score
		// equal to the threshold counts as a success.
		if (miniGameController.GetPuntuation() >= this.miniGameController.mBronzeMedalPoints)
		{
			this.textID = "congratulations";
		}
		else
		{
			this.textID = "trymore";
		}
		base.OnAddedToHudManager();
	}
}
