using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The victory canvas: shows the level's score and lights the stars it earned, one after another:
/// one for finishing, one more past TwoStar and one more past ThreeStar.
/// </summary>
public class VictoryScreen : MonoBehaviour {
	public Text Score;
	public Image[] Stars = new Image[3];
	public Sprite StarLit;
	public float TwoStar = 66.0f;
	public float ThreeStar = 100.0f;

	public void InitiateHighlightingProcess() {
		float score = GameObject.Find("Scripts").GetComponent<ScoringSystem>().getScore();
		Score.text = Mathf.RoundToInt(score) + "%";
		StartCoroutine(Highlight(score > ThreeStar ? 3 : score > TwoStar ? 2 : 1));
	}

	IEnumerator Highlight(int stars) {
		for (int i = 0; i < stars; i++) {
			yield return new WaitForSeconds(0.5f);
			Stars[i].sprite = StarLit;
		}
	}
}
