using UnityEngine;

// Player settings, kept from one run to the next in PlayerPrefs
public static class GameSettings
{
	public static string localPlayerName = string.Empty;
	public static float menuVolume = 1f;
	public static AIDifficulty aiDifficulty = AIDifficulty.Easy;
	public static AIType aiType = AIType.Agressive;
	public static KeyCode circuitKey = KeyCode.C;
	public static KeyCode resetKey = KeyCode.R;
	public static KeyCode deleteKey = KeyCode.Delete;

	static bool loaded = false;

	//Reads the saved settings once a run: the main menu calls this each time it opens,
	//and a later read would undo the changes not saved yet
	public static void Load()
	{
		if (loaded) return;
		loaded = true;
		localPlayerName = PlayerPrefs.GetString("localPlayerName", localPlayerName);
		menuVolume = PlayerPrefs.GetFloat("menuVolume", menuVolume);
		aiDifficulty = (AIDifficulty)PlayerPrefs.GetInt("aiDifficulty", (int)aiDifficulty);
		aiType = (AIType)PlayerPrefs.GetInt("aiType", (int)aiType);
		circuitKey = (KeyCode)PlayerPrefs.GetInt("circuitKey", (int)circuitKey);
		resetKey = (KeyCode)PlayerPrefs.GetInt("resetKey", (int)resetKey);
		deleteKey = (KeyCode)PlayerPrefs.GetInt("deleteKey", (int)deleteKey);
	}

	public static void SaveSettings()
	{
		PlayerPrefs.SetString("localPlayerName", localPlayerName);
		PlayerPrefs.SetFloat("menuVolume", menuVolume);
		PlayerPrefs.SetInt("aiDifficulty", (int)aiDifficulty);
		PlayerPrefs.SetInt("aiType", (int)aiType);
		PlayerPrefs.SetInt("circuitKey", (int)circuitKey);
		PlayerPrefs.SetInt("resetKey", (int)resetKey);
		PlayerPrefs.SetInt("deleteKey", (int)deleteKey);
		PlayerPrefs.Save();
	}
}
