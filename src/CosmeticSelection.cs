/*
 * Drives one scrolling row of cosmetic slots for a single cosmetic type. At start it reads the
 * saved name for this type from PlayerPrefs, scrolls the content panel so that slot sits where the
 * first child was, and selects it; afterwards any slot that enters this object's trigger is
 * selected. Selecting tints the old choice white and the new one green, then passes the slot's
 * prefab to the cosmetics manager.
 */
using UnityEngine;

public class CosmeticSelection : MonoBehaviour {
	
	public GameObject firstSelection;
	public GameObject currentSelection;
	
	public CosmeticsManager.CosmeticsType cosmeticsType;
	
	public GameObject CosmeticsSystem;
	
	public GameObject contentPanel;
	
	private bool doneInitiating;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey(cosmeticsType.ToString())) {
			string nameOfCosmetic = PlayerPrefs.GetString(cosmeticsType.ToString());
			
			Transform selectedChild = null;
			
			for (int i = 0; i < contentPanel.transform.childCount; i++) {
				if (nameOfCosmetic == contentPanel.transform.GetChild(i).GetComponent<CosmeticItemSlot>().NameOfCosmetic) {
					selectedChild = contentPanel.transform.GetChild(i);
					break;
				}
			}
			
			if (selectedChild) {
				Vector2 pos = contentPanel.GetComponent<RectTransform>().anchoredPosition;
				
				// Shifts the panel by the slot's offset from the first child; with the first child
				// at x 0 and the saved slot at x 300, the panel's x drops by 300.
				pos.x -= (selectedChild.GetComponent<RectTransform>().anchoredPosition.x - contentPanel.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition.x);
				
				contentPanel.GetComponent<RectTransform>().anchoredPosition = pos;
				
				firstSelection = selectedChild.gameObject;
			}
		}
		if (firstSelection) {
			Select(firstSelection);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	 void OnTriggerEnter2D(Collider2D other) {
		Select(other.gameObject);
	}
	
	void Select(GameObject selected) {
		// Missing or ineligible slots are ignored, so locked items never become the selection.
		if(selected == null || selected.GetComponent<CosmeticItemSlot>() == null || !selected.GetComponent<CosmeticItemSlot>().isEligible) {
			return;
		}
		if (currentSelection) {
			currentSelection.GetComponent<Renderer>().material.color = Color.white;
		}
		currentSelection = selected.gameObject;
		currentSelection.GetComponent<Renderer>().material.color = Color.green;
		// Update cosmetic
		CosmeticsSystem.GetComponent<CosmeticsManager>().UpdateCosmetic(cosmeticsType, selected.GetComponent<CosmeticItemSlot>().prefabCosmetic);
	}
}
