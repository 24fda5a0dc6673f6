using UnityEngine;

/// <summary>
/// Debug panel of the iPhone build.
/// </summary>
public class VD_IphoneDebugPanel : MonoBehaviour {
}
