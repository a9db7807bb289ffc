/*
 * Fades the scene to black and loads scene index 2 after 1.1 seconds when an object carrying a
 * Worm component first enters the trigger.
 */
using UnityEngine;
using System.Collections;

public class CollideAndFadeToBlack : MonoBehaviour
{
	bool once = false;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other != null && other.GetComponent<Worm>() != null)
		{
			if (!once)
			{
				StartCoroutine(FadeInWithDelay());
			}
		}
	}

	IEnumerator FadeInWithDelay()
	{
		GameObject.Find("Scripts").GetComponent<SceneFadeInOut>().FadeToBlack();
		once = true;
		yield return new WaitForSeconds(1.1f);
		Application.LoadLevel(2);
	}


}
