/*
 * Fades the first child's UI text after fadeOutAt seconds over the rest of the lifetime, then
 * destroys the effect at timeToLive; with the defaults 1 and 2 the fade spans the last second.
 */
using UnityEngine;
using System.Collections;

public class PowerUpEffect : MonoBehaviour {
	
	public float timeToLive = 2f;
	public float fadeOutAt = 1f;

	// Use this for initialization
	void Start () {
		StartCoroutine(StartToFadeOut(fadeOutAt));
		StartCoroutine(DestroyEffect(timeToLive));
	}
	
	IEnumerator StartToFadeOut (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().CrossFadeAlpha(0, timeToLive - fadeOutAt, false);
	}
	
	IEnumerator DestroyEffect (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
