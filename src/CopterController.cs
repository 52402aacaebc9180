/*
 * Moves a helicopter body. Init climbs it to a random hover point with iTween and arms it five
 * seconds later. After that, Update flies it forward at CurrentMovementSpeed, which the AI sets
 * through MoveTowardTarget and StopMovement.
 */
using UnityEngine;

public class CopterController : TroopController {
	public 	float MovementSpeed = 3f;
	
	private float CurrentMovementSpeed;
	private Vector3 TargetTopPoint;
	private float CopterHeight = 40f;
	public bool IsActived = false;
	private Vector3 orignalPos;
	
	// Use this for initialization
	void Start () {
		orignalPos = transform.position;
		// The hover point is the start position raised by a random amount within 5 of
		// CopterHeight.
		TargetTopPoint = new Vector3 ( transform.position.x , transform.position.y + UnityEngine.Random.Range ( CopterHeight + 5f , CopterHeight - 5f) , transform.position.z);
	}

	public void Init () {
		MovementSpeed = UnityEngine.Random.Range ( MovementSpeed - 2f , MovementSpeed + 2f);
		
		iTween.MoveTo ( gameObject , TargetTopPoint , 5f );
		// The delay matches the 5 s tween, so flight starts when the climb ends.
		Invoke ( "StartMovement" , 5f);
	}
	
	private void StartMovement () {
		IsActived = true;
		// FreezeAll stops physics from moving the body, so only Translate and iTween move it.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
	}

	public new void SetTroopInfo ( TroopInfo info ) {
		base.SetTroopInfo ( info);
	}
	
	// Update is called once per frame
	void Update () {
		// CurrentMovementSpeed stays 0 until MoveTowardTarget, so an armed copter hovers in place.
		if ( IsActived)
			transform.Translate ( Vector3.forward * Time.deltaTime * CurrentMovementSpeed);
	}
	
	public void MoveTowardTarget () {
		CurrentMovementSpeed = MovementSpeed;
	}

	public void StopMovement () {
        CurrentMovementSpeed = 0f;
	}

	/// <summary>
	/// Turns off the AI before the one-second, 40-unit drop so the loop stops driving the copter.
	/// </summary>
	public void Destory () {
		GetComponent<CopterAIController> ().AIActivated = false;
		GetComponent<CopterAIController> ().enabled = false;
		iTween.MoveTo ( gameObject , new Vector3 ( transform.position.x , transform.position.y - 40 , transform.position.z ) , 1 );
	}
}
