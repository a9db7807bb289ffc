using UnityEngine;

public class Worm_Dead_Cosmetics : MonoBehaviour {
	public GameObject AttachmentPointHat;
	public GameObject Hat;
	public GameObject AttachmentPointFace;
	public GameObject Face;
	
	public GameObject Head;
	public GameObject Body;
	public GameObject Tail;
	public GameObject Parent;
	public Rigidbody2D ParentRigidbody;

	void Start () {
		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
		this.UpdateCosmetics ();
	}

	public void UpdateCosmetics()
	{
	}
}
