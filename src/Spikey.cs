/*
 * Every three seconds, starting after three, fires six missiles at 30, 90, 150, 210, 270 and 330
 * degrees, pushing each with force 30 along its facing and destroying it after five seconds.
 */
using UnityEngine;

public class Spikey : MonoBehaviour {

	public GameObject MissilePrefab;
	// Use this for initialization
	void Start () {
		InvokeRepeating("Shoot", 3, 3);
	}
	
	void FixedUpdate () {
	
	}
	
	void Shoot () {
		for (int i = 0; i < 6; i++) {
			int rotationAngle = i * 60 + 30;
			GameObject missile = Instantiate(MissilePrefab, transform.position, Quaternion.Euler(new Vector3(0, 0, rotationAngle))) as GameObject;
			missile.GetComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Cos(rotationAngle * Mathf.Deg2Rad), Mathf.Sin(rotationAngle * Mathf.Deg2Rad)) * 30);
			Destroy(missile, 5);
		}
	}
}
