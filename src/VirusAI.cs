/*
 * Every 0.2 s finds the nearest worm in the statistics dictionary by its parent's position. Within
 * targetingRange it removes drag and pushes the virus with force speed, either toward that worm or
 * in a random direction, each with even odds. With no worms left, drag rises to 4 so the virus
 * slows down; out of range nothing changes.
 */
using UnityEngine;
using System.Linq;

public class VirusAI : MonoBehaviour {
	
	private bool targeting;
	public float speed = 1F;
	private Vector2 move_Vector = Vector2.zero;
	public float targetingRange = 5;
	private Scripts scripts;
	
	// Use this for initialization
	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		move_Vector = Random.insideUnitCircle.normalized;
		InvokeRepeating("Retarget", 0.2f, 0.2f);
	}
	
	void Retarget() {
		GameObject nearestGO = scripts.statistics.wormsDictionary.Count > 0 ? scripts.statistics.wormsDictionary.OrderBy(go => Vector3.Distance(go.Value.Parent.transform.position, transform.position)).FirstOrDefault().Value.gameObject : null;
		if (nearestGO != null) {
			if (Vector3.Distance(nearestGO.transform.position, transform.position) <= targetingRange){
				GetComponent<Rigidbody2D>().drag = 0;
				if (Random.value < 0.5) {
					move_Vector = nearestGO.transform.position - transform.position;
				}
				else {
					move_Vector = Random.insideUnitCircle.normalized;
				}
				GetComponent<Rigidbody2D>().AddForce(move_Vector.normalized * speed);
			}
		}
		else {
			GetComponent<Rigidbody2D>().drag = 4;
		}
	}
}
