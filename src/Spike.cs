/*
 * A single-use hazard: a player worm touching it is killed with the spike as the cause, and the
 * spike then destroys itself.
 */
using UnityEngine;

public class Spike : MonoBehaviour, DeathInterface {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Die(Transform cause) {
		Destroy(gameObject);
	}
	
	public void Kill (Transform cause){
		cause.GetComponent<Worm>().Die(gameObject.transform);
		Die(gameObject.transform);
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm"){
			Kill(other.transform);
		}
	}
}
