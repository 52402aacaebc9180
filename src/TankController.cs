using UnityEngine;

/// <summary>
/// Tank body moves forward in local space at speed, which is either 0 or TankMovementSpeed.
/// </summary>
public class TankController : TroopController {

	public TankModel CurrentTank;
	public float speed = 0;
    
	//speed of tank movement
	private float TankMovementSpeed = 3f;

	// Use this for initialization
	void Start () {
	}

	public void SetTroopInfo (TroopInfo info) {
		//call base function to set things up
		base.SetTroopInfo (info);

        
		//enable tank of our type
		CurrentTank.gameObject.SetActive (true);

		//configure rocket for play back
		weapon.rockets [0] = CurrentTank.FireController;

		//if we are enemy changed the look of tank
		if (!info.IsPlayer)
			ChangeEnemyLook ();
	}

	#region Tank Movement Code

	public void MoveTankTowardTarget () {
		//enable the tank movement so that we can start moving
		speed = TankMovementSpeed;
	}

	public void StopTank () {
		//stop the movement of tank and move idle
		speed = 0;
	}
	 
	public void Destory () {
		//stop the tank movement
			speed = 0;
	
	}

	/// <summary>
	/// Translate runs in local space, so the tank moves along its own facing.
	/// </summary>
	void Update () {
		//update the movement of tank
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
	}

	#endregion

	//change enemy look with metarial and color of gameobject
	void ChangeEnemyLook () {

		if (CurrentTank.mat != null && CurrentTank.EnemyTxture != null) {
			// Changes the shared material asset, which affects every tank using it.
			CurrentTank.mat.mainTexture = CurrentTank.EnemyTxture;
		}
	}
}
