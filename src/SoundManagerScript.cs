using UnityEngine;

/// <summary>
/// Sits on the object tagged SoundManager; Sources holds one AudioSource per Constant.Sounds value.
/// </summary>
public class SoundManagerScript : MonoBehaviour {
	public AudioSource[] Sources;

	public static SoundManagerScript GetInstance () {
		return CommonMethods.getSoundManager ();
	}

	public void playSound (Constant.Sounds sound) {
		if (CommonMethods.isSoundEnabled)
			Sources[(int)sound].Play ();
	}
}
