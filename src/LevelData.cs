/// <summary>
/// The enemy army of one level.
/// </summary>
[System.Serializable]
public class LevelData {
	public TroopInfo[] EnemyTroops;
}
