using UnityEngine;
using System.Collections;

public class GoToMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		StartCoroutine(Delay());
		
	}
	
	/// <summary>
	/// Two seconds of splash, then a fade, then one more second so the fade finishes before scene 1
	/// loads.
	/// </summary>
	private IEnumerator  Delay() {
	
		// Wait for certain time
		yield return new WaitForSeconds(2);
		// Requires a scene object named "SplashScript" with a SceneFadeInOut component.
		GameObject.Find("SplashScript").GetComponent<SceneFadeInOut>().FadeToBlack();
		yield return new WaitForSeconds(1);
		Application.LoadLevel(1);
		
	
	}
}
