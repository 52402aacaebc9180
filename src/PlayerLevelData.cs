using UnityEngine;

/// <summary>
/// Holds the TroopInfo entries for the player's troops in a level; it has no behaviour.
/// </summary>
public class PlayerLevelData : MonoBehaviour {
	public TroopInfo[] PlayerTroops;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
