/*
 * Unity component that, on Start, shows a lock overlay when the player's rank is below the troop's
 * unlock rank, then fills the troop's combat stats. Stats come from a TroopsData object found in
 * the scene, chosen by troop type, with player-wide bonuses added. setLockedState can only show
 * the overlay; UnlockTroop is what hides it.
 */
using UnityEngine;

public class TroopItem : MonoBehaviour {

	public TroopInfo troopInfo;
	public GameObject LockedState;
	
	// Use this for initialization
	void Start () {
		setLockedState();
		SetTroopsBasicData();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setLockedState()
	{
		// Only activates the overlay; when the rank is high enough, the overlay keeps whatever
		// active state it had in the scene.
		if(GameConstants.PLAYER_DATA.RankLevel < troopInfo.UnlockingRankId )
		{
			LockedState.SetActive(true);
		}
	}
	
	public void UnlockTroop()
	{
		LockedState.SetActive(false);
	}
	
	private void SetTroopsBasicData()
	{
		
		// If the scene has no TroopsData, troopInfo keeps its existing stats.
		TroopsData TroopsDataContainer = FindObjectOfType<TroopsData>();
		if(TroopsDataContainer != null)
		{
			if(troopInfo.Type == GameConstants.TroopType.Soldier)
			{
				// TroopId is 1-based, so TroopId 1 reads element 0.
				troopInfo.Damage = TroopsDataContainer.TroopsDetail[troopInfo.TroopId-1].attack;
				troopInfo.MaxHealth = TroopsDataContainer.TroopsDetail[troopInfo.TroopId-1].health;
				troopInfo.FiringAccoracy = TroopsDataContainer.TroopsDetail[troopInfo.TroopId-1].accoracy;
				// The bonuses are added after the table values, and CurrentHealth is set from the
				// boosted MaxHealth, so the troop starts at full boosted health.
				troopInfo.Damage  = troopInfo.Damage+ GameConstants.PLAYER_EXTRA_DAMAGE_VALUE;
				troopInfo.MaxHealth = troopInfo.MaxHealth + GameConstants.PLAYER_EXTRA_HEALTH_VALUE;
				troopInfo.FiringAccoracy = troopInfo.FiringAccoracy + GameConstants.PLAYER_EXTRA_ACCURACY_VALUE;
				troopInfo.CurrentHealth = troopInfo.MaxHealth;
				troopInfo.FireRate = TroopsDataContainer.TroopsDetail[troopInfo.TroopId-1].fire_rate;
			}
			else if(troopInfo.Type == GameConstants.TroopType.Tank)
			{
				troopInfo.Damage = TroopsDataContainer.TroopsDetailTanks[troopInfo.TroopId-1].attack;
				troopInfo.MaxHealth = TroopsDataContainer.TroopsDetailTanks[troopInfo.TroopId-1].health;
				troopInfo.FiringAccoracy = TroopsDataContainer.TroopsDetailTanks[troopInfo.TroopId-1].accoracy;
				troopInfo.Damage  = troopInfo.Damage+ GameConstants.PLAYER_EXTRA_DAMAGE_VALUE;
				troopInfo.MaxHealth = troopInfo.MaxHealth + GameConstants.PLAYER_EXTRA_HEALTH_VALUE;
				troopInfo.FiringAccoracy = troopInfo.FiringAccoracy + GameConstants.PLAYER_EXTRA_ACCURACY_VALUE;
				troopInfo.CurrentHealth = troopInfo.MaxHealth;
				troopInfo.FireRate = TroopsDataContainer.TroopsDetailTanks[troopInfo.TroopId-1].fire_rate;
			}
			else if(troopInfo.Type == GameConstants.TroopType.Helicopter)
			{
				// Helicopters read the tank array starting at offset 8, so TroopId 1 reads index 8
				// and TroopId 3 reads index 10.
				troopInfo.Damage = TroopsDataContainer.TroopsDetailTanks[8 + troopInfo.TroopId-1].attack;
				troopInfo.MaxHealth = TroopsDataContainer.TroopsDetailTanks[8 + troopInfo.TroopId-1].health;
				troopInfo.FiringAccoracy = TroopsDataContainer.TroopsDetailTanks[8 + troopInfo.TroopId-1].accoracy;
				troopInfo.Damage  = troopInfo.Damage+ GameConstants.PLAYER_EXTRA_DAMAGE_VALUE;
				troopInfo.MaxHealth = troopInfo.MaxHealth + GameConstants.PLAYER_EXTRA_HEALTH_VALUE;
				troopInfo.FiringAccoracy = troopInfo.FiringAccoracy + GameConstants.PLAYER_EXTRA_ACCURACY_VALUE;
				troopInfo.CurrentHealth = troopInfo.MaxHealth;
				troopInfo.FireRate = TroopsDataContainer.TroopsDetailTanks[8 + troopInfo.TroopId-1].fire_rate;
			}
		}
	}
}
