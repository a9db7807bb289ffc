/*
 * Once, on Awake, places copies of the items prefabs at evenly spaced parameters along a
 * BezierSpline, cycling through items frequency times and parenting each copy to this object,
 * optionally turned to face along the curve.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

	public BezierSpline spline;
	public int frequency;
	public bool lookForward;
	public GameObject[] items;

	void Awake () {
		if (frequency <= 0 || items == null || items.Length == 0) {
			return;
		}
		// A looped spline divides by the copy count because its end meets its start; an open one
		// divides by count minus one so the last copy lands at t=1. Example: frequency 2 with 3
		// items on an open spline gives 6 copies at steps of 0.2.
		float stepSize = frequency * items.Length;
		if (spline.Loop || stepSize == 1) {
			stepSize = 1f / stepSize;
		}
		else {
			stepSize = 1f / (stepSize - 1);
		}
		int p = 0;
		for (int f = 0; f < frequency; f++) {
			for (int i = 0; i < items.Length; i++) {
				GameObject item = Instantiate(items[i]) as GameObject;
				Vector3 position = spline.GetPoint(p * stepSize);
				item.transform.position = position;
				
				float angle = 0;
				if (lookForward) {
					Vector3 direction = spline.GetDirection(p * stepSize);
					angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
					item.transform.RotateAround(item.transform.position, angle);
					Debug.Log(angle);
				}
				item.transform.parent = transform;
				// This z-only rotation replaces any earlier rotation, using angle or 0 without
				// lookForward.
				item.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
				p += 1;
			}
		}
	}
}
