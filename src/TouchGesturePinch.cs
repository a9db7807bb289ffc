/*
 * Detects a two-finger pinch, or held plus and minus keys, and spreads or gathers the
 * PlayerWorm-tagged objects around their average position. Update records both fingers' world
 * positions when the second touch begins, then sets Pinching and PinchDirection once either finger
 * moves past deadZoneRadius. FixedUpdate reads those flags and pushes each movement-enabled worm
 * along the line through that center.
 */
using UnityEngine;

public class TouchGesturePinch : MonoBehaviour {
	
	public bool Pinching = false;
	public int PinchDirection = 0;
	
	private Vector3 currentPositionA;
	private Vector3 currentPositionB;
	private Vector3 originalPositionA;
	private Vector3 originalPositionB;
	
	public float deadZoneRadius = 1f;
	public float accelerationSpeed = 1;
	public float maxSpeed = 1;

	void Update () {
		if(Input.touchCount != 2)
		{
			Pinching = false;
			PinchDirection = 0;
		}
		
		if(Input.touchCount == 2)
		{
			if(Input.GetTouch(1).phase == TouchPhase.Began)
			{
				Vector3 touchPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
				originalPositionA = Camera.main.ScreenToWorldPoint(touchPoint);
				touchPoint = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 10);
				originalPositionB = Camera.main.ScreenToWorldPoint(touchPoint);
			}
		}
		
		// The !Pinching guard means the direction is decided once per gesture and held until the
		// touch count changes.
		if(Input.touchCount == 2 && !Pinching)
		{
			Vector3 touchPoint = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
			currentPositionA = Camera.main.ScreenToWorldPoint(touchPoint);
			touchPoint = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 10);
			currentPositionB = Camera.main.ScreenToWorldPoint(touchPoint);
			
			
			if((originalPositionA - currentPositionA).magnitude >= deadZoneRadius ||
			   (originalPositionB - currentPositionB).magnitude >= deadZoneRadius)
			{
				Pinching = true;	
			}
			
			if(Pinching)
			{
				float prevDist = (originalPositionA - originalPositionB).magnitude;
				float nextDist = (currentPositionA - currentPositionB).magnitude;
				
				// 1 when the fingers have moved apart, -1 when they are closer or at the same
				// distance.
				PinchDirection = prevDist < nextDist ? 1 : -1;
			}		
		}

		//For the editor testing
		if(Input.GetKey(KeyCode.KeypadPlus) || Input.GetKey(KeyCode.Plus))
		{
			// The keys set the flags only for this frame; the next frame without two touches
			// clears them, so the key must be held.
			Pinching = true;
			PinchDirection = 1;
		}else if(Input.GetKey(KeyCode.KeypadMinus) || Input.GetKey(KeyCode.Minus))
		{
			Pinching = true;
			PinchDirection = -1;
		}
	}

	void FixedUpdate () 
	{
		if(Pinching)
		{
			//get center
			Vector3 center = Vector3.zero;
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("PlayerWorm"))
			{
				center += item.transform.position;
			}
			// Average of all tagged positions; the tagged objects are looked up again to get the
			// count.
			center /= GameObject.FindGameObjectsWithTag("PlayerWorm").Length;
			
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("PlayerWorm"))
			{
				if(!item.transform.FindChild("Head").GetComponent<Worm>().MovementEnabled){
					continue;
				}
				
				Vector3 diff = item.transform.position - center;
				float mag = diff.magnitude;
				Vector3 direction = diff/mag;
				// With PinchDirection 1 the push points away from the center; otherwise it points
				// toward it.
				if(PinchDirection == 1)		//pinch in
				{
					direction = diff/mag;
				}else						//pinch out
				{
					direction = -diff/mag;
				}
				float bodyRotation = 0;
				// Strength grows with distance from the center: a worm 3 units out with
				// accelerationSpeed 1 gets 2, which is then capped at maxSpeed.
				Vector3 force = direction.normalized * ((mag+1)/2) * accelerationSpeed;
				force = Vector3.ClampMagnitude(force, maxSpeed);
				if(force != Vector3.zero)
				{
					bodyRotation = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
				}
				if(force != Vector3.zero)
				{
					// The body snaps straight to the push heading, unlike the eased turn used by
					// the drag gesture.
					item.transform.FindChild("Body").transform.rotation = Quaternion.Euler(new Vector3(0,0,bodyRotation));
				}
				item.GetComponent<Rigidbody2D>().AddForce(force);
			}
		}
	}
}
