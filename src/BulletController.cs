/*
 * Fires one pooled bullet from this object's position and facing, and briefly shows a pooled
 * muzzle flash there. FireBullet sets up the bullet's physics, damage, optional homing target and
 * collision exclusion, then tells it that it has been fired. EnableMuzzle and DestroyMuzzle share
 * the muzzl field, so only one flash from this shooter is out at a time.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {
	public GameObject Smoke;
	public GameObject Muzzle;
	public ConstantForce BulletPrefab;
	
	public GameObject IgnoreCollision;
	
	public float Speed = 300f;
	public float MuzzleLifeTime = 1f;
	public float FireAccuracy = 90f;
	private GameObject muzzl;
	
	void Start () {
	}
	public void FireBullet(Transform target, float damage, float accuracy) {
		EnableMuzzle(transform);
		
		ConstantForce obj = PoolingSystem.Instance.InstantiateAPS(BulletPrefab.name, transform.position, transform.rotation).GetComponent<ConstantForce>();
		// A pooled bullet can come back still moving from its last use, so its motion is cleared
		// before new forces are applied.
		obj.GetComponent<Rigidbody>().velocity = Vector3.zero;
		obj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	
		// The ConstantForce pushes along the bullet's own z axis on every physics step, on top of
		// the launch below.
		obj.relativeForce = new Vector3 (0, 0, Speed);

		// With a target, the bullet turns toward it and gets a single 6000 push forward; without
		// one, it starts straight ahead at Speed.
		if(target) {
			obj.transform.LookAt(target);
			
			obj.GetComponent<Rigidbody>().AddForce(obj.transform.forward * 6000);
		}
		else {
			obj.GetComponent<Rigidbody>().velocity = obj.transform.forward * Speed;
		}
				
		Bullet script = obj.GetComponent<Bullet>();
		script.damage = damage;
		// Random.value lies in [0, 1], so with accuracy 0.75 the target is set on about three
		// shots in four.
		if(Random.value < accuracy) {
			script.target = target;
		}
		
		if(IgnoreCollision) {
			// The bullet cannot hit the collider of the IgnoreCollision object.
			Physics.IgnoreCollision(obj.GetComponent<Collider>(), 
				IgnoreCollision.GetComponent<Collider>());
		}
		
		// The message goes out only after damage, target and collisions are set, so any Fired
		// handler on the bullet sees them.
		obj.SendMessage("Fired");
	}
	
	private void EnableMuzzle(Transform trans) {
		if (Muzzle) {						
			// A muzzle still out from the last shot goes back to the pool before the new one.
			CancelInvoke("DestroyMuzzle");
			DestroyMuzzle();
			muzzl = PoolingSystem.Instance.InstantiateAPS(Muzzle.name, trans.position, trans.rotation);
			
			Invoke("DestroyMuzzle", 1f);
		}
	}
	
	public void DestroyMuzzle() {
		if(muzzl) {
			PoolingSystem.DestroyAPS(muzzl);
			muzzl = null;
		}
	}
}
