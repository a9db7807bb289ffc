/*
 * Keeps the object across scene loads and destroys it when another scene loads, or on the fourth
 * reload of its own scene, once timeAlive has reached 3.
 */
using UnityEngine;

public class DeadWormPersistence : MonoBehaviour {
    private int timeAlive;
    private int belongsToLevel;

    void Start() {
        belongsToLevel = Application.loadedLevel;
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded() {
        if (timeAlive > 2 || Application.loadedLevel != belongsToLevel) {
            Destroy(gameObject);
        } else {
            timeAlive ++;
        }
    }
}
