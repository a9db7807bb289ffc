using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a full-screen black image from black to clear when the scene starts, and back to black on
/// FadeToBlack, after fadeOutDelay and over fadeOutDuration.
/// </summary>
public class SceneFadeInOut : MonoBehaviour {
	public float fadeInDuration = 1f;
	public float fadeOutDelay;
	public float fadeOutDuration = 1f;
	public Image fadeImage;

	void Awake () {
		fadeImage = new GameObject("Fade", typeof(RectTransform), typeof(Canvas), typeof(Image)).GetComponent<Image>();
		fadeImage.color = Color.black;
	}

	void Start () {
		fadeImage.CrossFadeAlpha(0f, fadeInDuration, false);
	}

	public void FadeToBlack() {
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut() {
		yield return new WaitForSeconds(fadeOutDelay);
		fadeImage.CrossFadeAlpha(1f, fadeOutDuration, false);
	}
}
