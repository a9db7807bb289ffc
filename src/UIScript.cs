/*
 * Runs a level's UI: Start points each canvas at the main camera, shows the HUD and intro layer,
 * and schedules timed fades of the level and title text and the intro overlay. Any touch, Fire1,
 * Space or Return during the intro cuts it short through StopIntro; both paths end in
 * EnableControls, which sets introIsOver and shows the gesture container. Each physics step counts
 * PlayerWorm-tagged objects for the HUD and shows the defeat view when none remain, after which
 * the same inputs reload the scene. When enable is false, the intro, defeat check and restart
 * input are skipped.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIScript : MonoBehaviour
{
	public GameObject defeatViewObject;
	public GameObject UIHUBObject;
	public GameObject GestureContainer;
	public GameObject VictoryCanvasObject;
	public Text UIHUBWormsAliveCount;
	public GameObject IntroLayerObject;

	public Text Level, Title;
	public string LevelText, TitleText;
	bool introIsOver = false;

	public bool enable = true;
	bool defeated = false;
	bool clickedRestart = false;
	Scripts scripts;

	Coroutine levelFadeIn, titleFadeIn, levelFadeOut, titleFadeOut, introLayerFadeOut;

	void Start()
	{
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		VictoryCanvasObject = GameObject.Find("VictoryCanvas");

		UIHUBObject.GetComponent<Canvas>().worldCamera = Camera.main;
		defeatViewObject.GetComponent<Canvas>().worldCamera = Camera.main;
		IntroLayerObject.GetComponent<Canvas>().worldCamera = Camera.main;
		VictoryCanvasObject.GetComponent<Canvas>().worldCamera = Camera.main;

		if(enable && GestureContainer)
			GestureContainer.SetActive(false);
		else if(GestureContainer)
			GestureContainer.SetActive(true);

		if(defeatViewObject)
			defeatViewObject.SetActive(false);

		if(UIHUBObject && enable)
			UIHUBObject.SetActive(true);

		if(IntroLayerObject && enable)
			IntroLayerObject.SetActive(true);

		VictoryCanvasObject.SetActive(false);

		if(Level)
		{
			// A zero-duration fade makes the text transparent at once, so the later fade-ins start
			// from invisible.
			Level.GetComponent<Text>().CrossFadeAlpha(0.0f, 0f, false);
			if(LevelText != string.Empty)
				Level.text = LevelText;
			else
				Level.text = "Level " + (Application.loadedLevel - 2);
		}

		if(Title)
		{
			Title.GetComponent<Text>().CrossFadeAlpha(0.0f, 0f, false);
			Title.text = TitleText;
		}

		if(enable)
		{
			// Level text fades in at 0.5s and title at 1.2s, each over 1s; they fade out from 3s
			// and 3.2s, and the overlay starts fading at 3s.
			levelFadeIn = StartCoroutine(FadeInLevel(0.5f));
			titleFadeIn = StartCoroutine(FadeInTitle(1.2f));
			levelFadeOut = StartCoroutine(FadeOutLevel(3));
			titleFadeOut = StartCoroutine(FadeOutTitle(3.2f));
			introLayerFadeOut = StartCoroutine(FadeOutIntroLayer(3));
		}
	}

	IEnumerator FadeInLevel (float waitTime) {
		yield return new WaitForSeconds(waitTime);

		Level.GetComponent<Text>().CrossFadeAlpha(1.0f, 1f, false);
	}

	IEnumerator FadeInTitle (float waitTime) {
		yield return new WaitForSeconds(waitTime);

		Title.GetComponent<Text>().CrossFadeAlpha(1.0f, 1f, false);
	}

	IEnumerator FadeOutLevel (float waitTime) {
		yield return new WaitForSeconds(waitTime);

		Level.GetComponent<Text>().CrossFadeAlpha(0.0f, 1f, false);
	}

	IEnumerator FadeOutTitle (float waitTime) {
		yield return new WaitForSeconds(waitTime);

		Title.GetComponent<Text>().CrossFadeAlpha(0.0f, 1f, false);
	}

	IEnumerator FadeOutIntroLayer(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		// Controls are enabled as the 3s fade begins; the layer is deactivated 4s later, after the
		// fade has finished.
		IntroLayerObject.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0.0f, 3f, false);

		EnableControls ();

		yield return new WaitForSeconds(4f);

		IntroLayerObject.SetActive(false);
	}

	void StopIntro()
	{
		if(levelFadeIn != null)
			StopCoroutine(levelFadeIn);

		if(titleFadeIn != null)
			StopCoroutine(titleFadeIn);

		if(levelFadeOut != null)
			StopCoroutine(levelFadeOut);

		if(titleFadeOut != null)
			StopCoroutine(titleFadeOut);

		if(introLayerFadeOut != null)
			StopCoroutine(introLayerFadeOut);

		// Short 0.4s fades replace the scheduled ones that were just stopped.
		Level.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.4f, false);
		Title.GetComponent<Text>().CrossFadeAlpha(0.0f, 0.4f, false);
		IntroLayerObject.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0.0f, 0.4f, false);

		EnableControls ();
	}

	void EnableControls()
	{
		introIsOver = true;
		if(GestureContainer)
			GestureContainer.SetActive(true);
	}

	void ShowDefeatView()
	{
		if(enable)
		{
			if(defeatViewObject)
			{
				UIHUBObject.SetActive(false);
				defeatViewObject.SetActive(true);
			}

			defeated = true;
		}
	}
		
	void Update()
	{
		if(enable)
		{
			// introIsOver makes this fire only once, since StopIntro sets it through
			// EnableControls.
			if(!introIsOver && (Input.touchCount > 0 || Input.GetButton("Fire1") || Input.GetKey (KeyCode.Space) || Input.GetKey (KeyCode.Return)))
			{
				StopIntro();
			}
		}
	}

	void FixedUpdate ()
	{
		if(enable)
		{		
			// Checked every physics step; repeated ShowDefeatView calls only reapply the same
			// state.
			if(GameObject.FindGameObjectsWithTag("PlayerWorm").Length == 0)
			{
				ShowDefeatView();
			}

			if(UIHUBWormsAliveCount)
				UIHUBWormsAliveCount.text = GameObject.FindGameObjectsWithTag("PlayerWorm").Length.ToString();

			if(defeated)
			{
				// Held input would call Restart every step, but clickedRestart lets only the first
				// start a reload.
				if(Input.GetButton("Fire1") || Input.GetKey (KeyCode.Space) || Input.GetKey (KeyCode.Return))
				{
					Restart();
				}	
			}
		}
	}

	public void ShowVictoryCanvas()
	{
		UIHUBObject.SetActive(false);
		StartCoroutine(ShowVictoryScreen());
	}

	IEnumerator ShowVictoryScreen()
	{
		yield return new WaitForSeconds(0.5f);
		VictoryCanvasObject.SetActive(true);
		VictoryCanvasObject.GetComponent<VictoryScreen>().InitiateHighlightingProcess();
	}

	public void NextLevel()
	{
		GameObject.Find("End").GetComponent<EndScript>().TransitionToNextLevel();
	}

	public void Restart()
	{ 
		if(!clickedRestart)
			StartCoroutine(FadeOutWithDelay());
	}

	IEnumerator FadeOutWithDelay()
	{
		// Set before the first yield so calls during the 0.1s wait are ignored.
		clickedRestart = true;

		yield return new WaitForSeconds(0.1f);
		if(GetComponent<SceneFadeInOut>())
		{
			SceneFadeInOut script = gameObject.GetComponent<SceneFadeInOut>();
			script.fadeOutDelay = 0.0f;
			// The 0.5s wait outlasts the 0.2s fade, so the screen is black before the reload;
			// without SceneFadeInOut the scene reloads after 0.1s.
			script.fadeOutDuration = 0.2f;
			script.FadeToBlack();

			yield return new WaitForSeconds(0.5f);
		}

		Application.LoadLevel(Application.loadedLevel);
	}
}
