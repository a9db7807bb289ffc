/*
 * Serializable layout settings for one terrain segment: offsets, cap rectangles and body
 * rectangles, with a default single 50 by 50 body applied to Top.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Brimetro2DT_SegmentDescription {
	public Brimetro2DT_TerrainDirection applyTo;
	public float zOffset, yOffset;
	public Rect leftCap, innerLeftCap, rightCap, innerRightCap;
	public Rect[] body;
	public float capOffset;
	
	public Brimetro2DT_SegmentDescription()
	{
		body = new Rect[] {new Rect(0,0,50,50)};
		applyTo = Brimetro2DT_TerrainDirection.Top;
	}
}	
