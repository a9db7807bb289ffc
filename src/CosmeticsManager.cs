/*
 * Saves the chosen prefab's name under its type's name in PlayerPrefs, then has every worm in the
 * statistics dictionary refresh its cosmetics.
 */
using UnityEngine;

public class CosmeticsManager : MonoBehaviour {
	
	public enum CosmeticsType { hat, face, body };

	private Scripts scripts;

	// Use this for initialization
	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
	}
	
	public void UpdateCosmetic(CosmeticsType cosmeticType, GameObject cosmetic) {
		PlayerPrefs.SetString(cosmeticType.ToString(), cosmetic.name);
		PlayerPrefs.Save();
		
		foreach (var item in scripts.statistics.wormsDictionary) {
			item.Value.UpdateCosmetics();
		}
	}
}
