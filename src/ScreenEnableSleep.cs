using UnityEngine;

public class ScreenEnableSleep : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		// Returns the screen timeout to the device's own setting.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
	}
}
