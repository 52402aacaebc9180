/*
 * Once the troops are in the scene, sorts them into players and enemies and gives each one a
 * target from the other side. It also keeps the UI's counts of remaining troops up to date and
 * decides the result. UpdateTroopRemainingCount passes both counts to the UI and then checks for a
 * win or a loss. When one side is left, the troops on that side have their AI turned off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stats of one troop. The copy constructor below copies every field into a separate record.
/// </summary>
[System.Serializable]
public class TroopInfo {
	
	public GameConstants.TroopType Type;
	public int DeployCost;
	public bool IsPlayer;
	public int TroopId = 1;
	public string Name = "Soldier";
	public float MaxHealth = 100f;
	public float CurrentHealth = 100f;
	public float Damage = 10f;
	public float FireRate = 3.0f;
	public float FiringAccoracy = 80f;
	public int PositionIndex = 1;
	public int UnlockingRankId = 1;
	
	public TroopInfo() {}
	
	public TroopInfo(TroopInfo obj) {
		TroopId = obj.TroopId;
		Type = obj.Type;
		Name = obj.Name;
		MaxHealth = obj.MaxHealth;
		CurrentHealth = obj.CurrentHealth;
		Damage = obj.Damage;
		FireRate = obj.FireRate;
		FiringAccoracy = obj.FiringAccoracy;
		PositionIndex = obj.PositionIndex;
		DeployCost = obj.DeployCost;
		UnlockingRankId = obj.UnlockingRankId;
		IsPlayer = obj.IsPlayer;
	}
}

public class PlayerTroopsController : MonoBehaviour {
	public List<GameObject> Players;
	public List<GameObject> Enemies;
	
	public GameplayUIController UICont;
	
	void Start () {
		UICont = FindObjectOfType<GameplayUIController>();
		
		// The tag search waits two seconds, so objects tagged after that are not found by this
		// call.
		Invoke("FindTargets", 2f);
	}
	
	public void FindTargets() {
		// AddRange adds to whatever the lists already hold, so calling this again would list the
		// same troops twice.
		Players.AddRange(GameObject.FindGameObjectsWithTag("Player"));
		Enemies.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));
		
		UpdateTroopRemainingCount();
		
		if(Players == null || Players.Count <= 0 || Enemies == null || Enemies.Count <= 0) {
			return;
		}
		
		// Targets are handed out in turn, starting again from the first. With 5 players and 2
		// enemies, the players get enemies 0, 1, 0, 1, 0.
		int ind = 0;
		int totalEnemies = Enemies.Count;
		foreach(GameObject go in Players) {			
			go.GetComponent<TroopAIController>().SetTarget(Enemies[ind].GetComponent<TroopController>().TargetPoint);
			
			ind++;
			if(ind > totalEnemies - 1) {
				ind = 0;
			}
		}
		ind = 0;
		int totalPlayers = Players.Count;
		foreach(GameObject go in Enemies) {			
			go.GetComponent<TroopAIController>().SetTarget(Players[ind].GetComponent<TroopController>().TargetPoint);
			
			ind++;
			if(ind > totalPlayers - 1) {
				ind = 0;
			}
		}
	}
	
	public void UpdateTroopRemainingCount() {
		// UICont is found in Start, so this must not run before Start.
		UICont.UpdatePlayerRemainingCount(Players.Count);
		UICont.UpdateEnemyRemainingCount(Enemies.Count);
		
		CheckWinFail();
	}
	
	/// <summary>
	/// When both lists are empty, neither branch runs and no result is set.
	/// </summary>
	private void CheckWinFail() {
		if(Enemies.Count > 0 && Players.Count <= 0) {
			UICont.SetResult(false, null);
			
			StopAllAI(Enemies);
		}
		
		if(Players.Count > 0 && Enemies.Count <= 0) {
			List<TroopInfo> listInfo = new List<TroopInfo>();
			foreach(GameObject go in Players) {
				// The winning list holds each troop's own TroopInfo object, not a copy of it.
				listInfo.Add(go.GetComponent<TroopController>().info);
			}
			
			StopAllAI(Players);
			UICont.SetResult(true, listInfo);
		}
	}
	
	void StopAllAI(List<GameObject> gos) {
		foreach(GameObject go in gos) {
			go.GetComponent<TroopAIController>().AIActivated = false;
			go.GetComponent<TroopAIController>().StopAllCoroutines();
		}
	}
}
