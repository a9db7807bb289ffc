using UnityEngine;

/// <summary>
/// Counts the level's worms and secrets at its start, and takes the score when end() is called.
/// </summary>
public class ScoringSystem : MonoBehaviour {
	private float startTime;
	private float endTime;
	private bool hasEnded;
	private int totalWorms;
	private int wormsAlive;
	private int totalSecrets;
	private int secretsFound;

	void Start () {
		startTime = Time.time;
		// Added to, since power-ups may have added their worms before this Start.
		totalWorms += GameObject.FindGameObjectsWithTag("PlayerWorm").Length;
		totalSecrets = GameObject.FindGameObjectsWithTag("Secret").Length;
	}

	public void addToTotalWorms(int worms) {
		totalWorms += worms;
	}

	public void end() {
		hasEnded = true;
		endTime = Time.time;
		wormsAlive = GameObject.FindGameObjectsWithTag("PlayerWorm").Length;
		secretsFound = totalSecrets - GameObject.FindGameObjectsWithTag("Secret").Length;
		if (getScore() > ManageProgress.GetLevelProgress(Application.loadedLevel)) {
			ManageProgress.SetLevelProgress(Application.loadedLevel, getScore());
		}
	}

	public float getTime() {
		return (hasEnded ? endTime : Time.time) - startTime;
	}

	public int getWormsAlive() {
		return wormsAlive;
	}

	public int getTotalWorms() {
		return totalWorms;
	}

	public int getTotalSecrets() {
		return totalSecrets;
	}

	public int getSecretsFound() {
		return secretsFound;
	}

	// The worms alive as a percentage of the total.
	public float getScore() {
		return totalWorms == 0 ? 0 : 100f * wormsAlive / totalWorms;
	}
}
