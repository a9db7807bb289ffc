using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A terrain along this object's Brimetro2D_Path: a mesh through the path's vertices coloured with
/// vertexColor, and the object's EdgeCollider2D, when it has one, along the same path.
/// </summary>
[RequireComponent(typeof(Brimetro2D_Path))]
[RequireComponent(typeof(MeshFilter))]
public class Brimetro2DT_PathTerrain : MonoBehaviour {
	public Color vertexColor = Color.white;

	public void Build(bool fullBuild) {
		List<Vector2> verts = GetComponent<Brimetro2D_Path>().pathVerts;
		Mesh mesh = new Mesh();
		mesh.vertices = verts.Select(v => (Vector3)v).ToArray();
		mesh.colors = Enumerable.Repeat(vertexColor, verts.Count).ToArray();
		GetComponent<MeshFilter>().mesh = mesh;
		// The full build also moves the collider.
		EdgeCollider2D edge = GetComponent<EdgeCollider2D>();
		if (fullBuild && edge) {
			edge.points = verts.ToArray();
		}
	}
}
