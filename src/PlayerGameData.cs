/// <summary>
/// The player's progress, saved as one JSON string by CommonMethods.SetPlayerData. A new player
/// starts at level 1 and rank 1.
/// </summary>
[System.Serializable]
public class PlayerGameData {
	public int PlayerFlagID = 0;
	public int PlayerCoins = 500;
	public int PlayerLevel = 1;
	public int RankLevel = 1;
	public int RankLevelCurrentXP = 0;
	public int RankLevelMaxXP = 100;

	public void AddCoins (int coins) {
		PlayerCoins += coins;
	}

	public void SubtractCoins (int coins) {
		PlayerCoins -= coins;
	}
}
