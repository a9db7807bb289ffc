/*
 * An enemy that infects a player worm on contact and then splits in two. Its colliders stay off
 * for the first half second after spawning. On the first valid contact it freezes the worm, tints
 * it red, retags the worm's parent so later PlayerWorm tag checks no longer match, and hides and
 * disables itself. Two seconds later the worm dies, two copies of the prefab appear around its
 * last position, and this virus plays its duplication sound and destroys itself once the clip
 * ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(KillType))]
public class Virus : MonoBehaviour {
	
	public GameObject PrefabObject;

	private Vector3 otherPosition;
	
	public CircleCollider2D killingRange;
	
	public AudioClip ac_duplication;
	
	public AudioClip ac_infect;
	
	private bool infecting;
	
	private Worm infectedWorm;
	
	private AudioSource audio;
	
	/// <summary>
	/// Colliders start disabled here so nothing can trigger before TurnOnColliders turns them back
	/// on.
	/// </summary>
	void Awake(){
		audio = GetComponent<AudioSource>();
		foreach(CircleCollider2D item in GetComponents<CircleCollider2D>())
		{
			item.enabled = false;
		}
	}
	
	void Start(){
		StartCoroutine(TurnOnColliders(1 / 2f, gameObject));
	}
	public void Die(Transform cause){
		audio.PlayOneShot(ac_duplication);
		Destroy(gameObject, ac_duplication.length);
	}
	
	public void Kill (Transform cause){
		infectedWorm = cause.GetComponent<Worm>(); 
		infectedWorm.MovementEnabled = false;
		cause.GetComponent<SpriteRenderer>().color = Color.red;
		GetComponent<Renderer>().enabled = false;
		foreach (Collider2D item in GetComponents<Collider2D>())
		{
			item.enabled = false;
		}
		StartCoroutine(InfectAfterAWhile(cause));
	}
	
	IEnumerator InfectAfterAWhile(Transform cause){
		audio.PlayOneShot(ac_infect);
		yield return new WaitForSeconds(2);
		if (PrefabObject != null)
		{
			otherPosition = cause.position; 
			cause.GetComponent<Worm>().Die(transform);
			// Each copy is placed 0.25 units from the worm in a random direction and one unit
			// further along z.
			Vector2 randDirection = Random.insideUnitCircle.normalized * 0.25f;
			//first instance
			GameObject obj = Instantiate(PrefabObject, otherPosition + new Vector3(randDirection.x, randDirection.y, 1) , Quaternion.identity) as GameObject;
			obj.GetComponent<Renderer>().enabled = true;
			//second instance
			randDirection = Random.insideUnitCircle.normalized * 0.25f;
			obj = Instantiate(PrefabObject, otherPosition + new Vector3(randDirection.x, randDirection.y, 1), Quaternion.identity) as GameObject;
			obj.GetComponent<Renderer>().enabled = true;
		}
		Die(gameObject.transform);
	}
	
	IEnumerator TurnOnColliders(float delay, GameObject obj){
		yield return new WaitForSeconds(delay);
		foreach(CircleCollider2D c in obj.GetComponents<CircleCollider2D>())
		{
			c.enabled = true;
		}
		
		yield return new WaitForSeconds(delay);
		
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if (other.transform && other.transform.parent && other.transform.parent.gameObject.tag == "PlayerWorm" && !infecting){
			// Checked together with the tag, so a virus infects at most one worm.
			infecting = true; // Set flag so that it can't process killing more than once.
			Kill(other.transform);
			other.transform.parent.gameObject.tag = "PlayerWormInfected";
		}
	}	
}
