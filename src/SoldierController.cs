using UnityEngine;

/// <summary>
/// Drives the soldier animator through Speed_f, Shoot_b, Crouch_b, Static_b and Death_b parameters.
/// </summary>
public class SoldierController : TroopController {

	//animator component of soldier and its skin changes for enemy
	public Animator animator;
	public Material mat;
	public Texture EnemyTxture;

	public void SetTroopInfo (TroopInfo info) {

		//set base things for all troop type like tank and soldiers
		base.SetTroopInfo (info);


		//if its enemy set enemy look
		if (!info.IsPlayer)
			ChangeEnemyLook ();
	}

	void ChangeEnemyLook () {

		//change enemy mai texture and material to soldier
		if (mat != null && EnemyTxture != null) {
			// This changes the assigned material asset, so every renderer sharing mat gets the
			// enemy texture.
			mat.mainTexture = EnemyTxture;
		}
	}

	public  void SetIdleAnimation () {
		// Speed_f values used: 0 idle, 0.5 walking, 1 running.
		animator.SetFloat ("Speed_f", 0);
	}

	public void SetRunningAnimation () {
		animator.SetFloat ("Speed_f", 1);
	}

	public void SetWalkingAnimation () {
		animator.SetFloat ("Speed_f", 0.5f);
	}

	public void StartFiringAnimation () {
		animator.SetBool ("Shoot_b", true);
		animator.SetBool ("Crouch_b", true);
		animator.SetFloat ("Head_Vertical_f", 0);
		animator.SetFloat ("Body_Vertical_f", 0);
	}

	public void StartFiringAnimationOnCopter (float head,float body) {
		animator.SetBool ("Shoot_b", true);
		animator.SetBool ("Crouch_b", true);
		animator.SetFloat ("Head_Vertical_f", head);
		animator.SetFloat ("Body_Vertical_f", body);
	}

	public void StopFiringAnimation () {
		animator.SetBool ("Shoot_b", false);
	}

	public void SetDeathAnimation () {
		animator.SetBool ("Death_b", true);
	}

	public void EnableAutoMovement (bool enable) {
		
		// Static_b is the inverse of enable; true freezes the soldier in place.
		animator.SetBool ("Static_b", !enable);
	}
}
