/*
 * Spawns one cosmetic prefab as a child of a selection slot and records its description name. The
 * slot is eligible if the item is marked available or progress has it enabled; otherwise, or with
 * no prefab at all, the slot is tinted grey and its cosmetic drawn black.
 */
using UnityEngine;

public class CosmeticItemSlot : MonoBehaviour {

	public GameObject prefabCosmetic;
	
	private GameObject cosmetic;
	
	public string NameOfCosmetic { get; set; }
	
	public bool isEligible {get; set; }

	// Use this for initialization
	void Start () {
		if (prefabCosmetic) {
                        cosmetic = Instantiate(prefabCosmetic, transform.position, Quaternion.identity) as GameObject;
			cosmetic.transform.parent = gameObject.transform;
			CosmeticItemDescription description = cosmetic.GetComponent<CosmeticItemDescription>();
			NameOfCosmetic = description.Name;
			
			if (!description.Available && !ManageProgress.IsCosmeticEnabled(description.type, description.Name)) {
				DisableSlot();
			}
			else {
				isEligible = true;
			}
		}
		else {
			DisableSlot();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void DisableSlot() {
		isEligible = false;
		if (cosmetic) {
			cosmetic.GetComponent<Renderer>().material.color = Color.black;
		}
		gameObject.GetComponent<Renderer>().material.color = Color.grey;
	}
}
