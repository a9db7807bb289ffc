/*
 * Turns two-finger twists, or the Q and E keys, into a swirl of the worms about their shared
 * midpoint. A twist arms once the fingers are farther apart than rotGestureWidth. Each later frame
 * compares the current finger vector with the recorded one, and past rotAngleMinimum the sign of
 * the cross product picks the direction. Clockwise and CounterClockwise then turn each movable
 * worm's body to an angle offset from its bearing to the midpoint and push its parent rigidbody
 * along the body's right axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchGestureRotate : MonoBehaviour
{
	bool rotating = false;
	public Vector2 startVector;
	public float rotGestureWidth;
	public float rotAngleMinimum;
	Scripts scripts;
	
	void Start()
	{
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
	}

	void Update()
	{
		// finger control rotation with rotation gesture
		if(Input.touchCount == 2)
		{
			if(!rotating)
			{
				// The start vector is re-measured each frame until the fingers are wide enough.
				// After that it stays fixed, so the spin fires every frame while the twist stays
				// past the minimum angle.
				startVector = Input.GetTouch(1).position - Input.GetTouch(0).position;
				rotating = startVector.sqrMagnitude > (rotGestureWidth*rotGestureWidth);
			}
			else
			{
				var newVector = Input.GetTouch(1).position - Input.GetTouch(0).position;
				var angle = Vector2.Angle(startVector, newVector);
				// Both vectors have z = 0, so the cross product has only a z part; positive z
				// means the new vector lies counterclockwise of the start.
				var cross = Vector3.Cross(startVector,newVector);
				if(angle > rotAngleMinimum)
				{
				 	if(cross.z > 0)
					{
						CounterClockwise();
					}
					else if(cross.z < 0)
					{
						Clockwise();
					}
				}
			}
		}
		else
		{
			rotating = false;
		}
		
		// keyboard control
		if(Input.GetKey(KeyCode.Q) && !Input.GetKey(KeyCode.E))
		{
			CounterClockwise();
		}
		if(Input.GetKey(KeyCode.E) && !Input.GetKey(KeyCode.Q))
		{
			Clockwise();
		}
	}

	void Clockwise()
	{
		Vector3 midpoint = Vector3.zero;
		foreach(KeyValuePair<int, Worm> pair in scripts.statistics.wormsDictionary)
		{
			midpoint += pair.Value.transform.position;
		}
		// The midpoint averages every worm, including those whose movement is disabled.
		midpoint /= scripts.statistics.wormsDictionary.Count;
		foreach(KeyValuePair<int, Worm> pair in scripts.statistics.wormsDictionary)
		{
			if(!pair.Value.MovementEnabled)
			{
				continue;
			}
			Vector3 diff = (pair.Value.transform.position - midpoint);
			float distance = diff.magnitude;
			Vector3 dir = diff/distance;
			
			float angle = 0;
			
			Vector3 direction = new Vector3();
			// The offset is doubled and capped at length 5, but it serves only as a non-zero test,
			// since the angle comes from dir.
			direction = (Vector3.ClampMagnitude((dir.normalized*distance*2), 5));
			
			if(direction != Vector3.zero)
			{
				// Example: a worm directly right of the midpoint has bearing 0 and is turned to
				// -130 degrees, so a force of 7 along its right axis pushes it down and inward,
				// clockwise around the midpoint.
				angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 130;
			}
			
			if(direction != Vector3.zero)
			{
				pair.Value.Body.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
				pair.Value.ParentRigidbody.AddForce(pair.Value.Body.transform.right*7);
			}
		}
	}
	
	void CounterClockwise()
	{
		Vector3 midpoint = Vector3.zero;
		foreach(KeyValuePair<int, Worm> pair in scripts.statistics.wormsDictionary)
		{
			midpoint += pair.Value.transform.position;
		}
		midpoint /= scripts.statistics.wormsDictionary.Count;
		foreach(KeyValuePair<int, Worm> pair in scripts.statistics.wormsDictionary)
		{
			if(!pair.Value.MovementEnabled)
			{
				continue;
			}
			Vector3 diff = (pair.Value.transform.position - midpoint);
			float distance = diff.magnitude;
			Vector3 dir = diff/distance;
			
			float angle = 0;
			
			Vector3 direction = new Vector3();
			direction = (Vector3.ClampMagnitude((dir.normalized*distance*2), 5));
			
			if(direction != Vector3.zero)
			{
				// With +130 the same worm is turned to 130 degrees and pushed up and inward,
				// counterclockwise.
				angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 130;
			}
			
			if(direction != Vector3.zero)
			{
				pair.Value.Body.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
				pair.Value.ParentRigidbody.AddForce(pair.Value.Body.transform.right*7);
			}
		}
	}
}
