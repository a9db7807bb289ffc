using UnityEngine;

/// <summary>
/// The saved progress, kept in PlayerPrefs and saved after each change.
/// </summary>
public static class ManageProgress {
	public static void SetLevelCompleted(int level) {
		Save("LevelCompleted" + level, 1);
	}

	public static bool GetCompletedLevel(int level) {
		return PlayerPrefs.GetInt("LevelCompleted" + level) == 1;
	}

	public static void SetLevelUnlock(int level) {
		Save("LevelUnlocked" + level, 1);
	}

	public static bool GetLevelUnlocked(int level) {
		return PlayerPrefs.GetInt("LevelUnlocked" + level) == 1;
	}

	public static void SetLastLevelSelect(int level) {
		Save("LastLevelSelect", level);
	}

	// The first level (scene 3) when none was selected yet.
	public static int GetLastLevelSelect() {
		return PlayerPrefs.HasKey("LastLevelSelect") ? PlayerPrefs.GetInt("LastLevelSelect") : 3;
	}

	public static void SetLevelProgress(int level, float progress) {
		PlayerPrefs.SetFloat("LevelProgress" + level, progress);
		PlayerPrefs.Save();
	}

	public static float GetLevelProgress(int level) {
		return PlayerPrefs.GetFloat("LevelProgress" + level);
	}

	public static bool IsCosmeticEnabled(CosmeticsManager.CosmeticsType type, string name) {
		return PlayerPrefs.GetInt("Cosmetic" + type + name) == 1;
	}

	static void Save(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
