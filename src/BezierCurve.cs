/*
 * Holds four local-space control points and returns curve points, velocities and directions in
 * world space through the static Bezier helpers.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {

	public Vector3[] points;

	public Vector3 GetPoint (float t) {
		return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
	}
	
	public Vector3 GetVelocity (float t) {
		// Subtracting transform.position removes the translation that TransformPoint adds, leaving
		// the derivative rotated and scaled but not moved.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
	}

	/// <summary>
	/// Lays the four points on the local x axis at 1, 2, 3 and 4.
	/// </summary>
	public void Reset () {
		points = new Vector3[] {
			new Vector3(1f, 0f, 0f),
			new Vector3(2f, 0f, 0f),
			new Vector3(3f, 0f, 0f),
			new Vector3(4f, 0f, 0f)
		};
	}
	
	public Vector3 GetDirection (float t) {
		return GetVelocity(t).normalized;
	}
}
