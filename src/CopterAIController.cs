/*
 * Runs a helicopter troop's AI. After a staggered delay it raises the copter through
 * CopterController.Init, then loops: it picks a target, flies toward it when far away and fires in
 * bursts. Meanwhile Update and LookAtFunc keep the copter turned toward the target at a fixed
 * altitude.
 */
using UnityEngine;
using System.Collections;

public class CopterAIController : TroopAIController {

	// Use this for initialization
	void Start () {
        // base.Start sets mainGameController, which StartAI needs; troop and info are assigned
        // only after it.
        base.Start ();
        troop			= GetComponent<CopterController> ();
		info	= troop.info;
        StartCoroutine ( StartAI () );
	}

    /// <summary>
    /// This hides the base StartAI instead of overriding it, so the coroutine started by base.Start
    /// runs the empty base version, and this one is started separately.
    /// </summary>
    protected new IEnumerator StartAI () {

        StartCoroutine ( base.StartAI ());


        if (info.IsPlayer)
        {
            yield return new WaitForSeconds(CommonMethods.GetInitialWait(info, mainGameController.Players.Count) );
        }
        else
        {
            yield return new WaitForSeconds(CommonMethods.GetInitialWait(info, mainGameController.Enemies.Count));
        }


        ((CopterController) troop).Init ();
        // Waits through part of the copter's 5 s climb before it engages.
        yield return new WaitForSeconds (3f);

        // Runs until AIActivated is cleared, either by StopAI when no opponents remain or by
        // CopterController.Destory.
        while (AIActivated) {

			if ( Target && Target.activeSelf) {

                // Movement starts only beyond LimitDistanse, and it continues for
                // TroopMovementTime ±2 s before shooting begins.
                if ( StartMovementTowardTarget ())
                    yield return new WaitForSeconds ( UnityEngine.Random.Range ( TroopMovementTime - 2f , TroopMovementTime + 2f));
				
                float firingTime = UnityEngine.Random.Range ( TroopFiringTime - 2f , TroopFiringTime + 2f);
				if ( Target && Target.activeSelf)
				{
					StartCoroutine ( StartShooting ( firingTime ) );
					yield return new WaitForSeconds ( firingTime );
				}
				else
				{
					FindTarget ();
				}
				
			} else {
				FindTarget ();
			}
			
			
			yield return new WaitForSeconds ( 1f );
		}
	}
	void Update () {

        if (AIActivated && ((CopterController) troop).IsActived)
        {
			base.Update ();
			
			// Turning slows toward 0.1 within 45 units of the target and moves back toward 0.6
			// farther out.
			if ( distanse < 45f) {
				LookAtSpeed = Mathf.Lerp ( LookAtSpeed , 0.1f , Time.deltaTime * 2f);
			} else {
				LookAtSpeed = Mathf.Lerp ( LookAtSpeed , 0.6f , Time.deltaTime * 2f);
			}
			
			
		}
		

	}

	protected override void LookAtFunc () {
        if (AIActivated)
        {
			base.LookAtFunc ();
			
			// Pins altitude at 40 and removes pitch after the base slerp; roll is clamped to 0–45
			// degrees.
			transform.position = new Vector3 ( transform.position.x , 40f , transform.position.z);
			transform.rotation = Quaternion.Euler ( new Vector3 ( 0, transform.rotation.eulerAngles.y , Mathf.Clamp ( transform.rotation.eulerAngles.z , 0f , 45f)));
		}
	
	}

	protected override bool StartMovementTowardTarget () {
		if ( base.StartMovementTowardTarget ()) {
			((CopterController) troop).MoveTowardTarget ();
			return true;
		}
		
		return false;
	}

	protected override void StopMovement () {
		base.StopMovement ();
		((CopterController) troop).StopMovement ();
	}

	protected override IEnumerator StartShooting ( float firingDuration ){
		StartCoroutine( base.StartShooting ( firingDuration));

		yield return new WaitForEndOfFrame ();
	}

	protected override void StopShooting ()
	{
		base.StopShooting ();
	}
}
