/*
 * Stores two 2D points, p0 and p1, with no behaviour of its own.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
	public Vector2 p0;
	public Vector2 p1;
}
