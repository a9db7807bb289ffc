using UnityEngine;

public class Acid : MonoBehaviour, DeathInterface {

	public AudioClip ac_acid;

	private AudioSource audio;
	
	// Use this for initialization
	void Awake () {
		audio = GetComponent<AudioSource>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Die(Transform cause) {
	}
	
	public void Kill (Transform cause){
		cause.GetComponent<Worm>().Die(transform);
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform != null && other.transform.parent != null && other.transform.parent.gameObject.tag == "PlayerWorm"){
			Kill(other.transform);
			audio.PlayOneShot(ac_acid);
		}
	}
}
