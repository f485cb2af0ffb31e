using UnityEngine;

/// <summary>
/// The player's saved values, kept in PlayerPrefs; a bool is stored as 1 or 0.
/// </summary>
public static class UserData {

	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void Flush() {
		PlayerPrefs.Save();
	}
}
