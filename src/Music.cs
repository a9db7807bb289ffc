/*
 * Keeps one persistent object named MusicObject across scenes and switches its clip for each
 * scene. If none exists, it instantiates the prefab, copies this component's clips onto the copy's
 * Music and disables itself; otherwise it stores the existing object's AudioSource.
 */
using UnityEngine;

public class Music : MonoBehaviour {

    public GameObject prefabMusicObject;
    public AudioClip backgroundSound;
	public AudioClip theme;
	public AudioClip creditsStart;
	public AudioClip creditsLoop;

    private AudioSource audio;

    void Start() {
        GameObject musicObject = GameObject.Find("MusicObject");
        if (!musicObject) {
            musicObject = Instantiate(prefabMusicObject, transform.position, Quaternion.identity) as GameObject;
			musicObject.GetComponent<Music>().backgroundSound = backgroundSound;
			musicObject.GetComponent<Music>().theme = theme;
			musicObject.GetComponent<Music>().creditsStart = creditsStart;
			musicObject.GetComponent<Music>().creditsLoop = creditsLoop;
			gameObject.GetComponent<Music>().enabled = false;
        }
        else {
            audio = musicObject.GetComponent<AudioSource>();
        }
        musicObject.name = "MusicObject";
        DontDestroyOnLoad(musicObject);
    }

    void OnLevelWasLoaded(int level) {
        
		
		
		
		// audio is set only when an existing object was found. Scenes above index 2 get
		// backgroundSound, and index 2 or below gets theme unless the scene is Credits, where the
		// music stops. A clip that is already playing is not restarted.
		if (audio != null) {
            if (level > 2  && audio.clip != backgroundSound) {
                audio.Stop();
                audio.clip = backgroundSound;
                audio.Play();
            }
            if (level<=2 && audio.clip != theme && Application.loadedLevelName!="Credits") {
                audio.Stop();
                audio.clip = theme;
                audio.Play();
            }
			if(Application.loadedLevelName == "Credits") {
				audio.Stop();
			}
        }

		
    }
}
