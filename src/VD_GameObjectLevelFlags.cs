/*
 * Chooses a layer for this object from the level modes listed as disabled for it, and applies that
 * layer to the object and every descendant.
 */
using System.Xml.Serialization;
using System.Reflection.Emit;

using UnityEngine;

public class VD_GameObjectLevelFlags : MonoBehaviour {
	
	public LevelFlags [] disabledLevelFlags;
	public GameEvent [] disabledUnlessEventHappened;
	public GameEvent [] disabledIfEventHappened;
	
	private void SetGameModeLayer () {
		bool defaultModeEnabled = true;
		bool challengeModeEnabled = true;
		bool afterTutorialModeEnabled = true;
		
		if (disabledLevelFlags != null) {
			for (int i =0; i < disabledLevelFlags.Length; ++i) {
				if (disabledLevelFlags[i] == LevelFlags.Normal) defaultModeEnabled = false;
				else if (disabledLevelFlags[i] == LevelFlags.Challenge) challengeModeEnabled = false;
				else if (disabledLevelFlags[i] == LevelFlags.AfterTutorial) afterTutorialModeEnabled = false;
			}
		}
		
		LayerMask finalLayer = gameObject.layer;
		
		// No flags gives Default; {Challenge} gives NormalMode; {Normal, Challenge} gives
		// AfterTutorialMode; all three flags keep the current layer.
		if (defaultModeEnabled && challengeModeEnabled) finalLayer = LayerMask.NameToLayer("Default");
		else if (defaultModeEnabled) finalLayer = LayerMask.NameToLayer("NormalMode");
		else if (challengeModeEnabled) finalLayer = LayerMask.NameToLayer("ChallengeMode");
		else if (afterTutorialModeEnabled) finalLayer = LayerMask.NameToLayer("AfterTutorialMode");
		
		if (gameObject.layer != finalLayer) SetGameObjectLayer(gameObject, finalLayer);
	}
	
	public static void SetGameObjectLayer (GameObject go, LayerMask layerMask) {
		
		go.layer = layerMask;
		// Recurses depth first, so grandchildren and deeper descendants get the layer too, not
		// only direct children.
		for (int i = 0; i < go.transform.GetChildCount(); ++i) SetGameObjectLayer (go.transform.GetChild(i).gameObject, layerMask);
	}
}
