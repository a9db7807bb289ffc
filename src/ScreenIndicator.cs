using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps one indicator per worm out of view on the edge of the main camera's view, on the line from
/// the view's centre to the worm and turned towards it.
/// </summary>
public class ScreenIndicator : MonoBehaviour {
	public GameObject indicatorPrefab;
	private IDictionary<GameObject, GameObject> indicators = new Dictionary<GameObject, GameObject>();

	public void addWorm(GameObject worm) {
		if (!indicators.ContainsKey(worm)) {
			indicators.Add(worm, Instantiate(indicatorPrefab) as GameObject);
		}
	}

	public void removeWorm(GameObject worm) {
		if (indicators.ContainsKey(worm)) {
			Destroy(indicators[worm]);
			indicators.Remove(worm);
		}
	}

	void Update () {
		Camera cam = Camera.main;
		float height = cam.orthographicSize;
		float width = height * Screen.width / Screen.height;
		foreach (var item in indicators) {
			Vector2 direction = item.Key.transform.position - cam.transform.position;
			// Scaled so that it reaches the nearer edge: a zero component gives infinity and the other wins.
			float scale = Mathf.Min(width / Mathf.Abs(direction.x), height / Mathf.Abs(direction.y));
			Vector3 position = cam.transform.position + (Vector3)(direction * scale);
			position.z = 0;
			item.Value.transform.position = position;
			item.Value.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		}
	}
}
