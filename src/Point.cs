/*
 * Stores a single 2D point, p0, with no behaviour of its own.
 */
using UnityEngine;

public class Point : MonoBehaviour
{
	public Vector2 p0;
}
