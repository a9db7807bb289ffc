/*
 * A pickup that adds one to the scoring system's total worms as soon as it starts. On its first
 * contact with a player worm it shows its effect, spawns its prefab at z 0, hides itself and plays
 * its sound; isConsumed stops repeats, and the object is destroyed when the clip ends.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	public GameObject effect;
	
	public GameObject prefab;
	
	private bool isConsumed;
	
	public AudioClip ac_powerup;
	
	private AudioSource audio;
	
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		GameObject.FindGameObjectWithTag("Script").GetComponent<ScoringSystem>().addToTotalWorms(1);
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (isConsumed) {
			return;
		}
		if (other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm"){
			isConsumed = true;
			effect.SetActive(true);
			if (prefab) {
				Vector3 prefabPosition = transform.position;
				prefabPosition.z = 0;
				Instantiate(effect, transform.position, Quaternion.identity);
				Instantiate(prefab, prefabPosition, Quaternion.identity);
			}
			GetComponent<Renderer>().enabled = false;
			audio.PlayOneShot(ac_powerup);
			Destroy(gameObject, ac_powerup.length);
		}
	}
}
