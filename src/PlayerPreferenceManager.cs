using UnityEngine;

/// <summary>
/// The player's music and sound settings; both are on until changed.
/// </summary>
public class PlayerPreferenceManager {
	public const string MUSIC = "MUSIC_ON";
	public const string SOUND = "SOUND_ON";

	public static bool IsMusicOn () {
		return PlayerPrefs.GetInt (MUSIC, 1) == 1;
	}

	public static bool IsSoundOn () {
		return PlayerPrefs.GetInt (SOUND, 1) == 1;
	}
}
