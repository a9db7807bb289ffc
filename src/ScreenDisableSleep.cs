using UnityEngine;

public class ScreenDisableSleep : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		// This global setting persists across scene loads until another script changes it.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
	}
}
