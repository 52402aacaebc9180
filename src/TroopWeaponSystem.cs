using UnityEngine;

/// <summary>
/// Sends the set damage and accuracy to every configured bullet or rocket controller.
/// </summary>
public class TroopWeaponSystem : MonoBehaviour {

	public BulletController[] bullets = new BulletController[1];

	public RocketController[] rockets = new RocketController[1];

	private float damage = 10f;
	private float accuracy = 10f;

	public void SetDamage (float newDamage) {
		damage = newDamage;
	}

	public void SetAccuracy (float acc) {
		accuracy = acc;
	}

	public void FireBullet (Transform target) {

		if (bullets != null && bullets.Length > 0) {
			//fire all bullets which are configured
			foreach (BulletController bullet in bullets) {
				bullet.FireBullet (target, damage, accuracy);
			}
		} else {
			//if bullet array not configured fire rocket
			FireRocket (target);
		}
	}

	public void FireRocket (Transform target) {

		//if we got rocket controller play-back rocket
		if (rockets != null && rockets.Length > 0) {

			//fire all rocket contorller which is added
			foreach (RocketController rocket in rockets) {
				rocket.FireRocket (target, damage, accuracy);
			}
		} else {
			//if rocket is not configured fire bullet
			FireBullet (target);
		}
	}
}
