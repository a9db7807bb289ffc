/*
 * Holds the data for one cosmetic item and places it under its parent: ApplyPosition copies the
 * stored local position and scale and takes the parent's local rotation, so a parent must be set
 * first.
 */
using UnityEngine;

public class CosmeticItemDescription : MonoBehaviour {
	
	[Tooltip("Name must be unique")]
	
	public string Name;
	
	public string Description;
	
	public CosmeticsManager.CosmeticsType type;
	
	public bool Available;
	
	public Vector3 Position = new Vector3(0, 0, -0.1f);
	
	public Vector3 Scale = new Vector3(1, 1, 1);
	
	public float Facing = 0.0f;
	
	public bool placementSizeRelative;

	// Use this for initialization
	void Start () {

	}

	public void ApplyPosition () {
		transform.localPosition = Position;
		transform.localScale = Scale;
		transform.localRotation = transform.parent.localRotation;
	}
}
