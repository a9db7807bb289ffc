/*
 * Shows a level intro: it fills in the level and title texts and hides them, then runs timed fades
 * and finally fades out and hides the intro layer. Start launches every coroutine at the same
 * moment, so each delay counts from scene start, not from the previous step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IntroFadeInScript : MonoBehaviour {
	
	public GameObject IntroLayerObject;
	public Text Level;
	public Text Title;
	
	
	public string LevelText;
	public string TitleText;

	// Use this for initialization
	void Start () {

		if(IntroLayerObject)
			IntroLayerObject.SetActive(true);
		
		if(Level){
      	  // A zero-length fade to alpha 0 hides the text at once, so the later fade-ins start from
      	  // transparent.
      	  Level.GetComponent<Text>().CrossFadeAlpha(0, 0f, false);
				Level.text = LevelText;
				}
		
		if(Title){
       	   Title.GetComponent<Text>().CrossFadeAlpha(0, 0f, false);
				Title.text = TitleText;
				}

		// Timeline: level shows 0.5–1.5 s, title 1.2–2.2 s; level hides 3–4 s, title 3.2–4.2 s.
		StartCoroutine(FadeInLevel(0.5f));
		StartCoroutine(FadeInTitle(1.2f));
	
		StartCoroutine(FadeOutLevel(3f));
		StartCoroutine(FadeOutTitle(3.2f));

		StartCoroutine(FadeOutIntroLayer(3f));
	}
	
	IEnumerator FadeInLevel(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Level.GetComponent<Text>().CrossFadeAlpha(1, 1f, false);
		
	}
	

	IEnumerator FadeInTitle(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Title.GetComponent<Text>().CrossFadeAlpha(1, 1f, false);


	}


	IEnumerator FadeOutLevel(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Level.GetComponent<Text>().CrossFadeAlpha(0, 1f, false);
		
	}
	

	IEnumerator FadeOutTitle(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Title.GetComponent<Text>().CrossFadeAlpha(0, 1f, false);
		
	}

    IEnumerator FadeOutIntroLayer(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // Fades the layer's first child image over 3 s, then waits 4 s more, so the layer is
        // deactivated at 7 s, after the fade.
        IntroLayerObject.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0, 3f, false);
		yield return new WaitForSeconds(4f);
		IntroLayerObject.SetActive(false);
		
	}
}
