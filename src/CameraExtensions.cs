/*
 * Coroutine extension that jitters a camera once per frame for a set duration along X, Y or both,
 * then takes each jitter back off after the frame renders.
 */
using UnityEngine;
using System.Collections;

public static class CameraExtensions {
	public enum CameraAxis {
		X, Y, XY,
	}

	public static IEnumerator LinearShake(this Camera cam, float duration, float magnitude, CameraAxis axis){
		float time = 0f;
		while (time < duration) { 
			float x = Random.Range(-magnitude, magnitude);
			float y = Random.Range(-magnitude, magnitude);
			Vector3 offset;
			switch(axis)
			{
				case CameraAxis.X: offset = new Vector3(x, 0f, 0f); break;
				case CameraAxis.Y: offset = new Vector3(0f, y, 0f); break;
				case CameraAxis.XY: offset = new Vector3(x, y, 0f); break;
				default: offset = Vector3.zero; break;
			}
			cam.transform.position += offset;
			yield return new WaitForEndOfFrame();
			// Removing the same offset after the frame puts the camera back where it started, so
			// shakes never drift it.
			cam.transform.position -= offset;
			time += Time.deltaTime;
		}
	}
}
