using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Battle HUD: the remaining troop counts and the win or fail panel. A won level that is the
/// player's current level unlocks the next one; practice battles change no progress.
/// </summary>
public class GameplayUIController : MonoBehaviour {
	public Text PlayerCount;
	public Text EnemyCount;
	public GameObject WinPanel;
	public GameObject FailPanel;

	bool resultShown = false;

	public void UpdatePlayerRemainingCount (int count) {
		PlayerCount.text = string.Empty + count;
	}

	public void UpdateEnemyRemainingCount (int count) {
		EnemyCount.text = string.Empty + count;
	}

	/// <summary>
	/// Acts once per battle; survivors is null when the player lost.
	/// </summary>
	public void SetResult (bool win, List<TroopInfo> survivors) {
		if (resultShown)
			return;
		resultShown = true;

		GameObject panel = win ? WinPanel : FailPanel;
		panel.SetActive (true);
		panel.GetComponentInChildren<Text> ().text = string.Empty + (survivors == null ? 0 : survivors.Count);

		if (GameConstants.isSandBoxMode)
			return;
		if (Constant.CURRENT_LVL == 1)
			PreferenceManager.SetCompletedTutorialGameplay (1);
		if (win && Constant.CURRENT_LVL == GameConstants.PLAYER_DATA.PlayerLevel && GameConstants.PLAYER_DATA.PlayerLevel < GameConstants.LEVELS_IN_BUILD) {
			GameConstants.PLAYER_DATA.PlayerLevel++;
			CommonMethods.SetPlayerData (GameConstants.PLAYER_DATA);
		}
	}
}
