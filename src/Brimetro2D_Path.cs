using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path of vertices, relative to this object.
/// </summary>
public class Brimetro2D_Path : MonoBehaviour {
	public List<Vector2> pathVerts = new List<Vector2>();
}
