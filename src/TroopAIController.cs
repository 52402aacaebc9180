/*
 * Base AI for a troop. Start looks up the weapon system, the BattleCenter object and the
 * PlayerTroopsController, then runs StartAI, which subclasses replace with their behaviour loop.
 * Targets are picked at random from the opposing team list. Update tracks the distance to a live
 * target and turns toward it, and StartShooting fires a timed burst.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (TroopWeaponSystem))]
[RequireComponent (typeof (TroopController))]

public class TroopAIController : MonoBehaviour {

	//##################### Public Variables ########################
	public float TroopMovementTime = 4f;
	public float TroopFiringTime = 4f;
	public TroopInfo info;
	public GameObject	Target;
	public bool StopFiring;
	[HideInInspector]public PlayerTroopsController mainGameController;
	//##################### Protected Variables ########################
	protected float LimitDistanse = 80f;
	/// <summary>
	/// Updated only while a live target exists; otherwise it keeps the last measured value.
	/// </summary>
	protected float distanse;
	protected TroopController troop;
	protected TroopWeaponSystem weaponSystem;
	protected NavMeshAgent agent;
	protected GameObject CenterOfBattle;
	protected float LookAtSpeed =  2f;
	public bool AIActivated = true;
	
	//##################### MonoBehaviour Functions ########################
	protected void Start () {
		InitializeObjects ();
		StartCoroutine ( StartAI ());
	}

	protected void InitializeObjects ()
	{
		weaponSystem = GetComponent<TroopWeaponSystem>();
		CenterOfBattle = GameObject.FindGameObjectWithTag ("BattleCenter");
		mainGameController = GameObject.FindObjectOfType<PlayerTroopsController> ();
	}
	
	protected virtual IEnumerator StartAI () {
        yield return new WaitForSeconds(0f);
	}
	
	protected virtual void StopAI ()
	{
		StopMovement ();
		StopShooting ();
		AIActivated = false;
	}
	
	
	/// <summary>
	/// Player troops pick a random enemy and enemy troops pick a random player. An empty opposing
	/// list calls StopAI, which clears AIActivated.
	/// </summary>
	protected void FindTarget () {
		if ( info.IsPlayer) {
			if ( mainGameController.Enemies.Count > 0 ){
				SetTarget ( mainGameController.Enemies[ UnityEngine.Random.Range ( 0 , mainGameController.Enemies.Count )] );
			}else{
				StopAI ();
			}
		} else {
			if ( mainGameController.Players.Count > 0 ){
				SetTarget ( mainGameController.Players[ UnityEngine.Random.Range ( 0 , mainGameController.Players.Count )] );
			}else{
				StopAI ();
			}
		}
	}

	public void SetTarget ( GameObject target ) {
		Target = target;
	}

	public void Update ()
    {
		if (Target && Target.activeSelf) {
			distanse = Vector3.Distance (Target.transform.position, transform.position);
			LookAtFunc ();
		}
	}


	protected virtual void LookAtFunc () {
		Quaternion lookAt = Quaternion.LookRotation ( Target.transform.position - transform.position);
		// Slerp rotation
		transform.rotation = Quaternion.Slerp ( transform.rotation , lookAt , LookAtSpeed * Time.deltaTime);
	}

	protected virtual bool StartMovementTowardTarget () {
		if ( distanse > LimitDistanse )
		    return true;
		
		return false;
	}

	protected virtual void StopMovement () {

	}

	/// <summary>
	/// Fires once every FireRate seconds until the summed waits reach firingDuration. For example,
	/// a 4 s burst at FireRate 1.5 fires at 1.5, 3 and 4.5 s. A missing, inactive or dead target
	/// ends the burst early, and StopFiring is true at the end.
	/// </summary>
	protected virtual IEnumerator StartShooting ( float firingDuration ){
		StopFiring = false;

		float time = 0f;
		
		while ( time < firingDuration  ) {	
			yield return new WaitForSeconds ( info.FireRate );
			
			// HealthController is looked up on the target or its parents.
			if ( Target && Target.activeSelf && !Target.GetComponentInParent<HealthController>().IsDead ) {
				weaponSystem.FireBullet ( Target.transform );
			} else {
				StopFiring = true;
				break;
			}
			
			time += info.FireRate;
		}

		StopFiring = true;
	}

	protected virtual void StopShooting () {

	}
}
