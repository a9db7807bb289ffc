/*
 * Ends the level once worms reach this exit. A player worm entering the trigger is frozen and
 * recorded by instance id in the shared statistics; the first arrival stops scoring and logs the
 * results, and once as many worms have arrived as wormsDictionary holds, the level is recorded,
 * the next unlocked and the victory canvas shown. Each physics step pulls arrived worms toward the
 * exit and shrinks them. TransitionToNextLevel fades out and loads the next scene.
 */
using UnityEngine;
using System.Collections;

public class EndScript : MonoBehaviour {

	/// <summary>
	/// Above zero it names the next scene index directly; otherwise the scene after the current one
	/// is used.
	/// </summary>
	public int NextLevel;

	public GameObject scriptObject;

	/// <summary>
	/// Keeps the scoring stop and log to a single run; hasEnded does the same for End.
	/// </summary>
	private bool levelHasEnded = false;

	private Scripts scripts;

	private bool skip;
	
	private Vector3 exitPosition = Vector3.zero;
	private Vector3 wormScale = Vector3.zero;
	private Vector3 wormPosition = Vector3.zero;
	
	private CircleCollider2D collider;
	
	private bool hasEnded;

	// Use this for initialization
	void Start () {
		scripts = GameObject.Find("Scripts").GetComponent<Scripts>();
		scriptObject = scripts.gameObject;
		collider = GetComponent<CircleCollider2D>();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.transform != null && other.transform.parent != null && other.transform.parent.tag == "PlayerWorm")
		{
			Worm wormScript = other.GetComponent<Worm>();
			wormScript.MovementEnabled = false;
			if (!scripts.statistics.wormsReachedExitDictionary.ContainsKey(wormScript.GetInstanceID())) {
				scripts.statistics.wormsReachedExitDictionary.Add(wormScript.GetInstanceID(), wormScript);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (scripts.statistics.wormsReachedExitDictionary.Count > 0 && !levelHasEnded) {
			scriptObject.GetComponent<ScoringSystem>().end();
			Debug.Log("GameTime: " + scriptObject.GetComponent<ScoringSystem>().getTime());
			Debug.Log("Secrets found: " + scriptObject.GetComponent<ScoringSystem>().getSecretsFound() + " out of " + scriptObject.GetComponent<ScoringSystem>().getTotalSecrets());
			Debug.Log("Worms survived: " + scriptObject.GetComponent<ScoringSystem>().getWormsAlive() + " out of " + scriptObject.GetComponent<ScoringSystem>().getTotalWorms());
			Debug.Log("Score: " + scriptObject.GetComponent<ScoringSystem>().getScore());
			levelHasEnded = true;
		}
		
		if (scripts.statistics.wormsReachedExitDictionary.Count > 0 && scripts.statistics.wormsDictionary.Count == scripts.statistics.wormsReachedExitDictionary.Count && !hasEnded) {
			End();
		}
	}
	
	void FixedUpdate() {
		if (scripts.statistics.wormsReachedExitDictionary.Count != 0) {
			foreach (var item in scripts.statistics.wormsReachedExitDictionary) {
				exitPosition.x = collider.offset.x;
				exitPosition.y = collider.offset.y;
				exitPosition.z = 0;
				
				// The collider offset is rotated by the exit's z angle and then added to its
				// position to give the circle's world centre; an offset of (1, 0) at 90 degrees
				// becomes (0, 1).
				exitPosition = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z) * exitPosition;
				
				exitPosition.x += transform.position.x;
				exitPosition.y += transform.position.y;
				exitPosition.z = 0;
				
				wormPosition = item.Value.Parent.transform.position;
				
				wormPosition.z = 0;
				
				// Lerping by deltaTime times 2 moves the worm a fixed share of the remaining
				// distance each step; at a 0.02 s step that is 4 percent, so it eases in without
				// quite arriving.
				item.Value.Parent.transform.position = Vector3.Lerp(wormPosition, exitPosition, Time.deltaTime * 2);
				
				wormScale = Vector3.Lerp(item.Value.Parent.transform.localScale, Vector3.zero, Time.deltaTime);
				
				wormScale.z = 0;
				
				// Once the x and y scale shrink to 0.1 or less the worm snaps to zero; z is reset
				// to 1 only while it is still visible.
				if (wormScale.magnitude > 0.1f) {
					wormScale.z = 1;
					item.Value.Parent.transform.localScale = wormScale;
				}
				else {
					item.Value.Parent.transform.localScale = Vector3.zero;
				}
			}
		}
	}

	void End() {
		hasEnded = true;
		ManageProgress.SetLevelCompleted(Application.loadedLevel);
		if (NextLevel > 0) {
			ManageProgress.SetLevelUnlock(NextLevel);
			ManageProgress.SetLastLevelSelect(NextLevel);
		} else if(Application.loadedLevel + 1 != Application.levelCount) { 
			ManageProgress.SetLevelUnlock(Application.loadedLevel + 1);
			ManageProgress.SetLastLevelSelect(Application.loadedLevel + 1);
		}
		scripts.GetComponent<UIScript>().ShowVictoryCanvas();
	}
	
	public void TransitionToNextLevel() {
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait () {
		yield return new WaitForSeconds(0.2f);
		scripts.gameObject.GetComponent<SceneFadeInOut>().FadeToBlack();
		yield return new WaitForSeconds(scripts.gameObject.GetComponent<SceneFadeInOut>().fadeOutDuration + 0.1f);
		// Without NextLevel, the last scene in the build wraps to scene 1, and End unlocks nothing
		// in that case.
		if (NextLevel > 0) {
			Application.LoadLevel(NextLevel);
		} else if(Application.loadedLevel + 1 != Application.levelCount) {
			Application.LoadLevel(Application.loadedLevel + 1);
		} else {
			Application.LoadLevel(1);
		}
	}
}
