/*
 * Plays the start clip, then switches the same AudioSource to the loop clip. Start schedules the
 * switch after the start clip's length, so a 12 second intro hands over at about 12 seconds.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {
	public AudioClip start;
    public AudioClip loop;

	private float introTime;


	IEnumerator transition(float time) {
		yield return new WaitForSeconds(time);

		gameObject.GetComponent<AudioSource>().Stop();

		gameObject.GetComponent<AudioSource>().clip = loop;
		gameObject.GetComponent<AudioSource>().Play();
	}
	// Use this for initialization
	void Start () {
		introTime = start.length;

		gameObject.GetComponent<AudioSource>().clip = start;
		gameObject.GetComponent<AudioSource>().Play();

		StartCoroutine(transition(introTime));
	}
	
	void PlayLoop() {
		GetComponent<AudioSource>().Play();

	}
}
