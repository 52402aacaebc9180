using UnityEngine;

/// <summary>
/// A pooled bullet fired by BulletController: it homes on its target, damages what it hits and
/// returns itself to the pool on a hit or when its time runs out.
/// </summary>
public class Bullet : MonoBehaviour {
	public Transform target;
	public float damage = 10.0f;
	public float TimeOut = 3.0f;

	void Update () {
		if (target && target.gameObject.activeInHierarchy) {
			transform.LookAt (target.position);
			Rigidbody body = GetComponent<Rigidbody> ();
			body.velocity = transform.forward * body.velocity.magnitude;
		}
	}

	void OnCollisionEnter (Collision go) {
		if (go.gameObject.GetComponent<HealthController> () != null) {
			go.gameObject.GetComponent<HealthController> ().getHitWithDamage (damage);
		}
		KillObject ();
	}

	void Fired () {
		Invoke ("KillObject", TimeOut);
	}

	void KillObject () {
		CancelInvoke ("KillObject");
		target = null;
		PoolingSystem.DestroyAPS (gameObject);
	}
}
