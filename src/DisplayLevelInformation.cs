/*
 * Drives the world map level picker. Start finds the button matching the saved last selection,
 * highlights it and fills the title, description and star panel. Each frame the current button
 * spins; a touch or click that raycasts onto another level button selects it, saves it and
 * refreshes the panel. PlayCurrentSelectedLevel fades out and loads the selected scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayLevelInformation : MonoBehaviour
{
	public GameObject MapOverview;
	public GameObject FirstSelected;
	public int SelectedLevel;
	public Text Title;
	public Text Description;
	GameObject lastButtonClicked;
	IList<LevelInformation> levelInformations = new List<LevelInformation>();

	public Transform[] Stars = new Transform[3];
	public Sprite[] StarImage = new Sprite [2];

	public Sprite[] ButtonSpriteState = new Sprite [3];
	public Sprite[] ButtonSpriteStateStars = new Sprite [3];

	bool startOnce = false;

	public UnityEngine.UI.Button buttonScript;

	// Use this for initialization
	void Start ()
	{
		// The loop stops at the matching button, so levelInformations holds only the buttons found
		// up to and including it.
		foreach (GameObject btn in GameObject.FindGameObjectsWithTag("WorldMapLevelButton"))
		{
			levelInformations.Add(btn.GetComponent<LevelInformation>());

			if (btn.GetComponent<LevelInformation>().Level == ManageProgress.GetLastLevelSelect())
			{
				FirstSelected = btn;
				lastButtonClicked = btn;
				break;
			}
		}

		if (FirstSelected)
		{
			FirstSelected.GetComponent<Renderer>().material.color = Color.white;
			FirstSelected.GetComponent<LerpSize>().enabled = true;
			lastButtonClicked = FirstSelected;


			buttonScript.interactable = FirstSelected.GetComponent<LevelInformation>().Enabled;

			UpdateOverview(FirstSelected.GetComponent<LevelInformation>());

			ManageProgress.SetLastLevelSelect(FirstSelected.GetComponent<LevelInformation>().Level);
		}
	}

	void Update ()
	{
		// Spins the selected button at 80 degrees per second about the z axis; picking another
		// button resets this one's angle to zero.
		lastButtonClicked.transform.Rotate(Vector3.forward * -80 * Time.deltaTime);

		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			Ray ray = new Ray();

			// Touch wins over the mouse. A held touch raycasts every frame, while the mouse fires
			// only on the press.
			if (Input.touchCount > 0)
			{
				ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			}
			else if (Input.GetMouseButtonDown(0))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
			

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.tag == "WorldMapLevelButton")
				{
					lastButtonClicked.transform.eulerAngles = new Vector3(0, 0, 0);
					buttonScript.interactable = hit.collider.gameObject.GetComponent<LevelInformation>().Enabled;
					lastButtonClicked.GetComponent<LerpSize>().enabled = false;
					lastButtonClicked.transform.localScale = new Vector3(65, 65, 1);
					hit.collider.GetComponent<LerpSize>().enabled = true;
					ManageProgress.SetLastLevelSelect(hit.collider.gameObject.GetComponent<LevelInformation>().Level);
					UpdateOverview(hit.collider.gameObject.GetComponent<LevelInformation>());
					lastButtonClicked = hit.collider.gameObject;
				}
			}
		}
	}

	public void UpdateOverview(LevelInformation info)
	{
		SelectedLevel = info.Level;
		if (Title != null)
		{
			Title.text = info.Title;
		}
		if (Description != null)
		{
			Description.text = info.Description;
		}

		// Star one follows completion. Stars two and three need progress strictly above TwoStar
		// and ThreeStar, and each later check overwrites info.stars. Example: completed with
		// progress 0.8, TwoStar 0.5 and ThreeStar 0.9 gives stars 2.
		float progress = ManageProgress.GetLevelProgress(info.Level);

		if (ManageProgress.GetCompletedLevel(info.Level))
		{
			Stars[0].GetComponent<Image>().sprite = StarImage[1];
			info.stars = 1;
		}
		else
		{
			Stars[0].GetComponent<Image>().sprite = StarImage[0];
		}

		if (progress > info.TwoStar)
		{
			Stars[1].GetComponent<Image>().sprite = StarImage[1];
			info.stars = 2;
		}
		else
		{
			Stars[1].GetComponent<Image>().sprite = StarImage[0];
		}

		if (progress > info.ThreeStar)
		{
			Stars[2].GetComponent<Image>().sprite = StarImage[1];
			info.stars = 3;
		}
		else
		{
			Stars[2].GetComponent<Image>().sprite = StarImage[0];
		}

		// For a completed button with stars 3 the sprite is ButtonSpriteStateStars[2]; with zero
		// stars it falls back to ButtonSpriteState[2].
		if (info.Completed)
		{
			if (info.stars > 0)
			{
				info.GetComponent<SpriteRenderer>().sprite = ButtonSpriteStateStars[info.stars - 1]; 
			}
			else
			{
				info.GetComponent<SpriteRenderer>().sprite = ButtonSpriteState[2]; 
			}
		}
	}

	public void PlayCurrentSelectedLevel()
	{
		if (!startOnce)
		{

			StartCoroutine(FadeOutAndPlay());
		}
	}

	IEnumerator FadeOutAndPlay()
	{
		// Copied before waiting, so a selection made during the half-second fade does not change
		// which scene loads.
		int selected = SelectedLevel;
		GameObject.Find("WorldMapScript").GetComponent<SceneFadeInOut>().FadeToBlack();
		// Set before the yield, so it takes effect within the StartCoroutine call and repeated
		// presses start no second fade.
		startOnce = true;
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(selected);
	}
}
