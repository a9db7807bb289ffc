/*
 * Turns a one-finger drag, or the Horizontal and Vertical axes when there is not exactly one
 * touch, into a push on every movement-enabled worm in the shared statistics dictionary. Update
 * places origin and drag markers and sets Dragging, Direction and currentDistance; FixedUpdate
 * turns these into a capped force and turns each worm's body toward it. A quick, long drag arms a
 * short sling that keeps applying the last force after the finger lifts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TouchGestureDrag : MonoBehaviour {

	private bool Dragging = false;
	private Vector3 Direction = Vector3.zero;

	private GameObject OriginObject;
	private GameObject DragObject;
	public GameObject OriginPrefab;
	public GameObject DragPrefab;

	private Vector2 OriginPoint;
	
	private float currentDistance = 0;

	public float deadZoneRadius = 1f;
	public float slingZoneRadius = 4f;
	public float accelerationSpeed = 1;
	public float maxSpeed = 1;

	private Vector2 currentForce = Vector2.zero;
	private Vector3 currentDirection = new Vector3 ();
	private Queue<Vector2> queueFollowPositions = new Queue<Vector2>();

	private bool isTouch = false;
	private float timeLapsedSinceTouchStart = 0;
	/// <summary>
	/// Sling countdown in seconds, counted down by FixedUpdate.
	/// </summary>
	private float timer;
	private bool keepDragOn = false;

	private Scripts scripts;

	// Use this for initialization
	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			isTouch = true;
		}
		
		// Any touch count other than one ends the drag and resets its markers and timing;
		// keepDragOn stays set, so an armed sling can still run.
		if(Input.touchCount != 1)
		{
			if(OriginObject != null)
				Destroy(OriginObject);
			
			if(OriginObject != null)
				Destroy(DragObject);
			
			OriginPoint = Vector2.zero;
			Dragging = false;
			currentDistance = 0;
			Direction = Vector3.zero;
			
			timeLapsedSinceTouchStart = 0;
		}
		
		if(Input.touchCount == 1)
		{
			// Check if fingers make contact with the screen
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				OriginPoint = Input.GetTouch(0).position;
				// Depth 10 places the markers ten units in front of the camera in world space.
				Vector3 touchPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
				
				if(OriginObject == null)
				{
					OriginObject = Instantiate(OriginPrefab, Camera.main.ScreenToWorldPoint(touchPoint), Quaternion.identity) as GameObject;
				}
				
				if(DragObject == null)
				{
					DragObject = Instantiate(DragPrefab, Camera.main.ScreenToWorldPoint(touchPoint), Quaternion.identity) as GameObject;
				}
			}
		}
		
		if(Input.touchCount == 1)
		{
			if(OriginObject && DragObject)
			{
				Vector3 touchPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
				DragObject.transform.position = Camera.main.ScreenToWorldPoint(touchPoint);
				
				Vector3 pos = (DragObject.transform.position - OriginObject.transform.position);
				currentDistance = pos.magnitude;
				Direction = pos / currentDistance;
				
				// Movement within deadZoneRadius of the origin produces no push.
				Dragging = currentDistance >= deadZoneRadius? true : false;
				
				if(Dragging)
				{
					timeLapsedSinceTouchStart += Time.deltaTime;
				}
				
				// The sling arms when the drag has lasted under 0.2 s of dragging time yet already
				// reaches past slingZoneRadius; on each frame this holds, the countdown resets to
				// 0.5 s.
				keepDragOn = timeLapsedSinceTouchStart < 0.2f && slingZoneRadius < currentDistance ? true : false;
				if(keepDragOn)
				{
					timer = 0.5f;
				}
				
				float dist = ((Vector2)DragObject.transform.position - (Vector2)OriginObject.transform.position).magnitude;
				if(dist > 2.5f)
				{
					// The fraction 1 - 2.5/dist pulls the origin until it sits exactly 2.5 units
					// behind the finger; for example, dist 5 gives 0.5, which moves it halfway.
					OriginObject.transform.position = Vector3.Lerp(OriginObject.transform.position, DragObject.transform.position, 1f - (2.5f / dist));
					Debug.Log(1f - (1f / dist));
				}
			}		
		}
		else
		{
			float tiltAroundZ = Input.GetAxis("Horizontal");
			float tiltAroundX = Input.GetAxis("Vertical");
			
			// Axis input uses a fixed distance of 10 with a unit direction, so its force is
			// usually capped by maxSpeed.
			float mag = 10;
			
			Vector2 direction = new Vector2(tiltAroundZ, tiltAroundX);
			
			Vector2 scaledMovement = direction.normalized;
			
			Dragging = scaledMovement != Vector2.zero ? true : false;	
			if(Dragging)
			{
				currentDistance = mag;
				Direction = scaledMovement;
			}
		}
	}

	void FixedUpdate () 
	{
		if(Dragging)
		{
			float magnitude = currentDistance;
			Vector3 direction = Direction;
	
			float bodyRotation = 0;
			
			// Force grows with drag distance and is then capped; for example, distance 3 with
			// accelerationSpeed 1 and maxSpeed 1 gives a force of length 1.
			Vector3 force = direction.normalized * magnitude * accelerationSpeed;
			force = Vector3.ClampMagnitude(force, maxSpeed);
	
			if(force != Vector3.zero)
			{
				bodyRotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
			}

			// Stored so the sling branch can repeat this exact force after the drag ends.
			currentForce = force;
			foreach(KeyValuePair<int, Worm> item in scripts.statistics.wormsDictionary)
			{
				if(item.Value.MovementEnabled){
					item.Value.ParentRigidbody.AddForce(force);
				}
				if(force != Vector3.zero && item.Value.MovementEnabled)
				{
					// Eases each body's z angle toward the push heading by ten times the step
					// length per step, instead of snapping it.
					currentDirection.z = Mathf.LerpAngle(item.Value.Body.transform.eulerAngles.z, bodyRotation, Time.deltaTime*10);
					item.Value.Body.transform.rotation = Quaternion.Euler (currentDirection);
				}
			}	
		}else if(keepDragOn)
		{
			// The countdown runs on fixed steps; from 0.5 s at a 0.02 s step, the last force is
			// applied again for about 25 steps.
			if(keepDragOn && timer <= 0)
			{
				keepDragOn = false;
				timer = 0;
			}else if(keepDragOn && timer > 0)
			{
				timer -= Time.fixedDeltaTime;
			}
			
			foreach(KeyValuePair<int, Worm> item in scripts.statistics.wormsDictionary)
			{
				if(item.Value.MovementEnabled){
					item.Value.ParentRigidbody.AddForce(currentForce);
				}
			}
						
		}
	}
}
