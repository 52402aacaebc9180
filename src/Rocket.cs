/*
 * A pooled projectile that steers toward its target for its first few frames, then on impact or
 * after TimeOut seconds spawns an explosion, deals damage and returns to the pool.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	public Transform target;
	public GameObject explosionParticle;
	public float damage = 10.0f;
	public float TimeOut = 3.0f;
	private int index;
	
	void Start () {
		
	}

	void Update () {
        if (target){
            index++;
            // Integer division gives zero only while index is 1 to 4, so steering stops after four
            // frames.
            if ( (index / 5) == 0 ){
                transform.LookAt(target.position);
            }
        }
	}
	
	void OnCollisionEnter (Collision go) {
		ContactPoint contact = go.contacts[0];
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		PoolingSystem.Instance.InstantiateAPS (explosionParticle.name, contact.point, rot);
		if (go.gameObject.GetComponent<HealthController>() != null){
			go.gameObject.GetComponent<HealthController>().getHitWithDamage(damage);
		}
		KillObject();
	}
	
	void Fired(){
		index = 0;
		Invoke("KillObject", TimeOut);
	}
	
	void KillObject(){
		ParticleEmitter particles = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (particles != null){
			particles.emit = false;
		}
		ParticleAnimator anim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (anim != null){
			anim.autodestruct = true;
		}
		// Stops a pending timeout from killing this object after the pool reuses it.
		CancelInvoke("KillObject");
		PoolingSystem.DestroyAPS(gameObject);
	}
}
