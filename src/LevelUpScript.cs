/*
 * Writes the given level number into the level-up screen's text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpScript : MonoBehaviour {
	public Text LevelText;

	public void ShowLevelUpScreen (int level) {
		LevelText.text = string.Empty + level;
	}
}
