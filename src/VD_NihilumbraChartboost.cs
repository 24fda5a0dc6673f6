using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Has empty Start and Update methods, so as shown it does nothing each frame.
/// </summary>
public class VD_NihilumbraChartboost : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
