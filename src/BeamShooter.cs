/*
 * Keeps a spawned beam object stretched from this object's position along its local up axis to the
 * first Background-layer hit, rebuilding the beam's path terrain as it goes. With onAndOff set, a
 * timer advanced by frame time alternates stretches of length frequency between a collapsed beam
 * and a live one.
 */
using UnityEngine;

public class BeamShooter : MonoBehaviour {

	//the beam prefab
	public GameObject beam;
	//the direction variables
	private Vector3 zeroVector = new Vector3(0, 0, 0);
	private Vector2 vert1 = new Vector2(0, 0);
	public bool onAndOff;
	public float frequency;
	public float startTimer;
	private float timer;
	private bool off;
	
	private GameObject beamTracked;
	
	void Awake(){
		beamTracked = Instantiate(beam, zeroVector, Quaternion.identity) as GameObject;
		// Negative inspector values are mirrored so the modulo cycle in Update runs on a positive
		// period; startTimer sets where in that cycle the beam begins.
		if (frequency < 0) {
			frequency = -frequency;
		}
		if (startTimer < 0) {
			startTimer = -startTimer;
		}
		timer = startTimer;
	}
	
	private void modifyBeam(){
		// The cast has no length limit and sees only the Background layer.
		RaycastHit2D hit = Physics2D.Raycast(gameObject.transform.position, transform.up, Mathf.Infinity, 1 << LayerMask.NameToLayer("Background"));
		vert1.x = (hit.point.x) + beamTracked.transform.position.x;
		vert1.y = (hit.point.y) + beamTracked.transform.position.y;
		beamTracked.GetComponent<Brimetro2D_Path>().pathVerts[0] = gameObject.transform.position - beamTracked.transform.position;
		beamTracked.GetComponent<Brimetro2D_Path>().pathVerts[1] = vert1;
		beamTracked.GetComponent<Brimetro2DT_PathTerrain>().Build(true);	
	}
	
	// Update is called once per frame
	void Update () {
		// Example: frequency 1 gives a period of 2, so timer in [0,1) collapses the beam and [1,2)
		// keeps it live. The off flag makes the collapse and rebuild happen once per off stretch,
		// while the live beam is rebuilt every frame.
		if (timer % (frequency * 2) < frequency && onAndOff) {
			if (!off) {
				beamTracked.GetComponent<Brimetro2D_Path>().pathVerts[1] = beamTracked.GetComponent<Brimetro2D_Path>().pathVerts[0];
				beamTracked.GetComponent<Brimetro2DT_PathTerrain>().Build(true);
				off = true;
			}
		}
		else {
			modifyBeam();
			off = false;
		}
		timer += Time.deltaTime;
	}
}
