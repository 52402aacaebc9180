using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one infantry unit: waits a staggered start delay, then loops move, stop, fire while
/// AIActivated stays true.
/// </summary>
[RequireComponent (typeof(TroopWeaponSystem))]
[RequireComponent (typeof(TroopController))]
public class SoldierAIController : TroopAIController {

	/// <summary>
	/// Hides the base Start, so base.Start is called first before troop and info are read.
	/// </summary>
	void Start ()
	{
		base.Start ();

		//get soldier component and troop info
		troop = GetComponent<SoldierController> ();
		info = troop.info;

		//set soldier to idle then start ai move about randomly after a random delay time
		((SoldierController)troop).SetIdleAnimation ();
		StartCoroutine (StartAI ());
	}

	/// <summary>
	/// Base StartAI runs as its own coroutine alongside this loop; this loop only waits on
	/// StopFiring, which the base shooting routine is expected to raise.
	/// </summary>
	IEnumerator StartAI ()
	{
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
						// Polls every 0.1 s; if StopFiring never becomes true this unit stays
						// stuck here.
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
			
			//wait for some seconds
			yield return new WaitForSeconds (1f);
		}
	}

	/// <summary>
	/// Declared with new, so calls made through a TroopAIController reference reach the base
	/// version, not this one.
	/// </summary>
	new bool StartMovementTowardTarget () {

		bool start = base.StartMovementTowardTarget ();
		if (start) {
            
			//enable auto movement by sending static make false
			((SoldierController)troop).EnableAutoMovement (true);
			//sent running animations
			((SoldierController)troop).SetRunningAnimation ();
	
			return true;
		} else {
			return false;
		}
	}

	new void StopMovement () {
		base.StopMovement ();

		//set auto movement to false
		((SoldierController)troop).EnableAutoMovement (false);
		//set idle animation
		((SoldierController)troop).SetIdleAnimation ();
        
	}

	/// <summary>
	/// Targets above height 10 count as airborne; aim angles are raised more when distanse is 100
	/// or less.
	/// </summary>
	new IEnumerator StartShooting (float firingDuration) {

		if (Target.transform.position.y > 10) {
		
			if (distanse > 100)
				((SoldierController)troop).StartFiringAnimationOnCopter (0.5f, 0.5f);
			else
				((SoldierController)troop).StartFiringAnimationOnCopter (0.5f, 0.8f);
		
		} else
			//set firing animation
			((SoldierController)troop).StartFiringAnimation ();

		//start to shot the bullets
		yield return StartCoroutine (base.StartShooting (firingDuration));

		//finish the animation
		((SoldierController)troop).StopFiringAnimation ();
		yield return new WaitForEndOfFrame ();
	}

	new void StopShooting () {
		//stop firing bullet
		base.StopShooting ();
	}

	protected override void LookAtFunc () {
        
		//call base looat like long shot look at function
		base.LookAtFunc ();

		// Keeps only the yaw so the soldier stays upright after the base look-at.
		transform.rotation = Quaternion.Euler (new Vector3 (0, transform.rotation.eulerAngles.y, 0));
	}
}
