/*
 * Spawns a push object at a second finger's world position when that finger lands while the first
 * is held still, and destroys it whenever the touch count is not exactly two.
 */
using UnityEngine;

public class TouchGesturePush : MonoBehaviour
{
	public bool Pushing;
	private GameObject PushObject;
	public GameObject PushPrefab;

	void Update()
	{
		Pushing = false;
		if(Input.touchCount != 2) // and destroy the false object when we remove a finger
		{
			if(PushObject != null)
			{
				Destroy(PushObject);
			}
		}
		if(Input.touchCount == 2) // new finger
		{
			if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				if(Input.GetTouch(1).phase == TouchPhase.Began)
				{
					// The z of 10 is the distance in front of the main camera at which
					// ScreenToWorldPoint places the point.
					Vector3 point = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 10);
					Vector3 position = Camera.main.ScreenToWorldPoint(point);
					// At most one push object exists; a later landing moves the existing one.
					if(PushObject == null)
					{
						PushObject = Instantiate(PushPrefab, position, Quaternion.identity) as GameObject;
					}
					PushObject.transform.position = position;
				}
			}
		}
	}
}
