/*
 * Holds one troop's stats and its required health and weapon components. It caches those
 * components in Awake, and SetTroopInfo passes the stats on to them.
 */
using UnityEngine;

[RequireComponent (typeof (TroopWeaponSystem))]
[RequireComponent (typeof (HealthController))]
[RequireComponent (typeof (Collider))]
[RequireComponent (typeof (Rigidbody))]
public class TroopController : MonoBehaviour {
	public TroopInfo info;
	
	[HideInInspector]
	public HealthController health;
	[HideInInspector]
	public TroopWeaponSystem weapon;
	
	public GameObject TargetPoint;
	
	void Awake () {
		health = GetComponent<HealthController>();
		weapon = GetComponent<TroopWeaponSystem>();
	}
	
	/// <summary>
	/// Needs Awake to have run first. The info passed in is kept as it is, not copied.
	/// </summary>
	public virtual void SetTroopInfo(TroopInfo info) {
		this.info = info;
		
		health.setHealth(info.MaxHealth);
		
		weapon.SetDamage(info.Damage);
		weapon.SetAccuracy(info.FiringAccoracy);		
	}
}
