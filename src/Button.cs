/*
 * Tracks which player worms stand on a pressure button and swaps its sprite between idle, pressed
 * and activated states. Entering the trigger records the worm's parent object by instance id and
 * marks the button pressed; leaving removes it and, after a short delay, releases the button only
 * if no worm remains. Once markActivated has run, the activated sprite stays, because enter and
 * release leave the sprite alone while activated is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Button : MonoBehaviour {

	/// <summary>
	/// Set on first contact and never cleared here, unlike isCurrentlyPressed, which drops back to
	/// false on release.
	/// </summary>
	public bool isPressed;
	public bool isCurrentlyPressed { get; set; }
	public bool activated { get; set; }
	public Sprite[] spriteState = new Sprite[3];
	public IDictionary<int, GameObject> trackedWorms = new Dictionary<int, GameObject>();
	
	public AudioClip ac_enter;
	public AudioClip ac_activation;
	
	private AudioSource audio;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		if (spriteState[0]) {
			GetComponent<SpriteRenderer>().sprite = spriteState[0];
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm"){
			GameObject worm = other.transform.parent.gameObject;
			// Keyed by the parent's instance id, so several child colliders of one worm make a
			// single entry.
			if (!trackedWorms.ContainsKey(worm.GetInstanceID())) {
				trackedWorms.Add(worm.GetInstanceID(), worm);
			}
			if (!isCurrentlyPressed && !activated) {
				audio.PlayOneShot(ac_enter);
			}
			isPressed = true;
			isCurrentlyPressed = true;
			if(!activated) GetComponent<SpriteRenderer>().sprite = spriteState[1];
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if (other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm") {
			GameObject worm = other.transform.parent.gameObject;
			if (trackedWorms.ContainsKey(worm.GetInstanceID())) {
				trackedWorms.Remove(worm.GetInstanceID());
				StartCoroutine(ReleaseIfEmpty());
			}
		}
	}
	
	IEnumerator ReleaseIfEmpty () {
		// The 0.1 s wait lets a worm that re-enters at once be tracked again before the count is
		// checked, so the button does not flicker back to idle.
		yield return new WaitForSeconds(0.1f);
		if (trackedWorms.Count == 0) {
			isCurrentlyPressed = false;
			if(!activated) GetComponent<SpriteRenderer>().sprite = spriteState[0];
		}
	}
	
	public void markActivated() {
		if (!activated) {
			audio.PlayOneShot(ac_activation);
		}
		activated = true;
		GetComponent<SpriteRenderer>().sprite = spriteState[2];
	}
}
