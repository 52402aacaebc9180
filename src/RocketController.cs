/*
 * Launches a pooled rocket from this transform, shows a pooled muzzle effect for one second, and
 * hands the rocket its damage and, on a random roll, its homing target before sending Fired.
 */
using UnityEngine;
using System;

public class RocketController : MonoBehaviour {
	private GameObject muzzl;
	public GameObject Smoke;
	public GameObject Muzzle;
	public GameObject Rocket;
	public GameObject IgnoreCollision;
	private float Speed = 6000f;
	public float FireAccuracy = 90f;
	
	void Start () {
		
	}
	
	public void FireRocket (Transform target, float damage, float accuracy) {
		EnableMuzzle (transform);
		GameObject rock = PoolingSystem.Instance.InstantiateAPS(Rocket.name, transform.position, transform.localRotation);
		if (target){
				rock.transform.LookAt(target);
				rock.GetComponent<Rigidbody>().AddForce(rock.transform.forward * Speed);
			} else {
				rock.GetComponent<Rigidbody>().velocity = rock.transform.forward * Speed;
			}		
		Rocket rocket = rock.GetComponent<Rocket>();
		rocket.damage = damage;
		// Random.value lies in 0 to 1, so accuracy 0.7 makes about seven in ten rockets home; the
		// others still start aimed at the target.
		if (UnityEngine.Random.value < accuracy){
			rocket.target = target;
		}
		if (IgnoreCollision){
			Physics.IgnoreCollision(rock.GetComponent<Collider>(),IgnoreCollision.GetComponent<Collider>());	
		}
		// Sent last so Fired sees the damage and target already set.
		rock.SendMessage("Fired");
	}
	void EnableMuzzle (Transform trans) {
		if (Muzzle){
			// A muzzle still out from the last shot goes back to the pool before the new one.
			CancelInvoke("DestroyMuzzle");
			DestroyMuzzle();
			muzzl = PoolingSystem.Instance.InstantiateAPS(Muzzle.name, trans.position, trans.rotation);
			Invoke("DestroyMuzzle",1.0F);
		}
	}

	public void DestroyMuzzle(){
		if (muzzl) {
			PoolingSystem.DestroyAPS(muzzl);
			muzzl = null;
		}
	}
}
