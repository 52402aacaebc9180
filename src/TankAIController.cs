using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one tank with the same move, stop, fire loop as the soldier AI, plus turret aiming at air
/// targets.
/// </summary>
[RequireComponent  (typeof(TroopWeaponSystem))]
[RequireComponent (typeof(TroopController))]
public class TankAIController : TroopAIController {

	private Transform Turret;
	/// <summary>
	/// Added to the yaw when aiming the turret, which makes up for the turret model's axis offset.
	/// </summary>
	private float factor = 270f;

	// Use this for initialization
	void Start () {
		base.Start ();
        
		//find troop controller
		troop = GetComponent<TankController> ();

		//take troop info
		info = troop.info;

		//move toward target
		StartCoroutine (StartAI ());

		// Read after StartCoroutine; the first coroutine step only starts base.StartAI and waits,
		// so Turret is set before LookAtFunc is needed.
		Turret = ((TankController)troop).CurrentTank.Turret.transform;
	}

	IEnumerator StartAI () {
		//see if we can find best target
		StartCoroutine (base.StartAI ());

		//wait random time to start AI
		if (info.IsPlayer)
			yield return new WaitForSeconds (CommonMethods.GetInitialWait (info, mainGameController.Players.Count));
		else
			yield return new WaitForSeconds (CommonMethods.GetInitialWait (info, mainGameController.Enemies.Count));

		//if we don't have a target repeat else start going toward 
		while (AIActivated) {

			//if we have a target we need to set where to go and where to stop
			if (Target != null && Target.activeSelf) {

				//get troops to start moving toward its target and set to running anims
				if (StartMovementTowardTarget ()) {
		
					//wait random time for movement
					yield return new WaitForSeconds (Random.Range (TroopMovementTime - 2, TroopMovementTime + 2));
				}

				//troops get locked to a target and shoot it until its dead
				//stop movement set to idle render look direction
				StopMovement ();

				//wait random time for firing after getting reached the target area
				float firingTime = Random.Range (TroopFiringTime - 2, TroopFiringTime + 2);

				//make sure we got target
				if (Target != null && Target.activeSelf) {
					
					//start shooting target
					StartCoroutine (StartShooting (firingTime));

					//wait till we stop firing
					while (!StopFiring) {
						// Polls every 0.1 s until StartShooting ends on duration or on a lost
						// target.
						yield return new WaitForSeconds (0.1f);
					}

				} else {
					//find new target
					FindTarget ();
				}
			
            
			} else {
                //find new target
                FindTarget ();
			}
			//wait a second for next goin thing
			yield return new WaitForSeconds (1f);
		}
	}

	new bool StartMovementTowardTarget () {

		bool start = base.StartMovementTowardTarget ();
        
		if (start) {
			//start moving the tank toward its target
			((TankController)troop).MoveTankTowardTarget ();
			return true;
		} else {
			return false;
		}
	}

	new void StopMovement () {
		base.StopMovement ();

		//stop the tank
		((TankController)troop).StopTank ();
	}

	/// <summary>
	/// Fires one rocket every info.FireRate seconds, so with FireRate 0.5 and duration 3 about 6
	/// rockets are fired.
	/// </summary>
	protected override IEnumerator StartShooting (float firingDuration) {


		//set stop firing to false so that we can start shooting again
		StopFiring = false;
		//set to zero to start count down on firing duration
		float time = 0;

		//keep firing toward target untill firing durating up or target gets destoryed
		while (time < firingDuration) {

			//wait for fire rate time then start firing rocket
			yield return new WaitForSeconds (info.FireRate);

			//make sure we have target and it should not be destory
			if (Target != null && Target.activeSelf && !Target.GetComponentInParent<HealthController> ().IsDead) {
				//fire rocket according to troop type and its damage and accuracy
				weaponSystem.FireRocket (Target.transform);
			} else {
				//if target gets destory stop firing
				StopFiring = true;
				// Stops early once the target is inactive, gone or dead.
				break;
			}
                
			//increment the time
			time += info.FireRate;
		}

		//once we are done with firing set stop firing as true
		StopFiring = true;
		yield return new WaitForEndOfFrame ();
	}

	protected override void StopShooting () {
		//call base function to stop shooting
		base.StopShooting ();
	}

	protected override void LookAtFunc () {

		//make sure we have target
		if (Target != null) {

			if (Target.transform.position.y > 10) {

				//rotate the turret toward the air target
				Quaternion q = Quaternion.LookRotation (Target.transform.position - Turret.position);
				q.eulerAngles += new Vector3 (0, factor, 0);
				// Slerp by LookAtSpeed * deltaTime turns the turret gradually over frames.
				Turret.transform.rotation = Quaternion.Slerp (Turret.transform.rotation, q, LookAtSpeed * Time.deltaTime);
				return;
			}
		}
		// Ground targets and the no-target case use the base look-at.
		base.LookAtFunc ();
	}
}
