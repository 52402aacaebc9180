using UnityEngine;

/// <summary>
/// The enemy armies of all levels; level 1 is LevelData[0].
/// </summary>
public class EnemyLevelData : MonoBehaviour {
	public LevelData[] LevelData;
}
