/*
 * Dresses a dead worm in the saved hat and face: Start sets its depth to 0, then Wear replaces the
 * item at each attachment point with the one named in PlayerPrefs.
 */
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
		Hat = Wear(CosmeticsManager.CosmeticsType.hat, AttachmentPointHat, Hat);
		Face = Wear(CosmeticsManager.CosmeticsType.face, AttachmentPointFace, Face);
	}

	// Puts the saved cosmetic of this type at the attachment point, in place of the one worn.
	GameObject Wear(CosmeticsManager.CosmeticsType type, GameObject attachmentPoint, GameObject worn)
	{
		GameObject prefab = Resources.Load(PlayerPrefs.GetString(type.ToString())) as GameObject;
		// When nothing loads, the current item is kept; unlike Worm, there is no fallback to an
		// assigned prefab.
		if (!prefab)
			return worn;
		if (worn) Destroy(worn);
		GameObject cosmetic = Instantiate(prefab, attachmentPoint.transform.position, Quaternion.identity) as GameObject;
		cosmetic.transform.parent = attachmentPoint.transform;
		cosmetic.GetComponent<CosmeticItemDescription>().ApplyPosition();
		// Returned so UpdateCosmetics can store it in Hat or Face.
		return cosmetic;
	}
}
