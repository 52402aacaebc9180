using UnityEngine;

/// <summary>
/// The player's saved data and tutorial flags, kept in PlayerPrefs.
/// </summary>
public class PreferenceManager {
	const string PLAYER_DATA = "PLAYER_DATA";
	const string TUTORIAL_MENU = "COMPLETED_TUTORIAL_1";
	const string TUTORIAL_GAMEPLAY = "COMPLETED_TUTORIAL_GAMEPLAY";

	public static void SetPlayerData (string json) {
		PlayerPrefs.SetString (PLAYER_DATA, json);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// With nothing saved yet, a new player's data.
	/// </summary>
	public static string GetPlayerData () {
		return PlayerPrefs.GetString (PLAYER_DATA, JsonController.GetJSONFromObject (new PlayerGameData ()));
	}

	public static int GetCompletedTutorial1 () {
		return PlayerPrefs.GetInt (TUTORIAL_MENU, 0);
	}

	public static void SetCompletedTutorial1 (int value) {
		PlayerPrefs.SetInt (TUTORIAL_MENU, value);
		PlayerPrefs.Save ();
	}

	public static int GetCompletedTutorialGameplay () {
		return PlayerPrefs.GetInt (TUTORIAL_GAMEPLAY, 0);
	}

	public static void SetCompletedTutorialGameplay (int value) {
		PlayerPrefs.SetInt (TUTORIAL_GAMEPLAY, value);
		PlayerPrefs.Save ();
	}
}
