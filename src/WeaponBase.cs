/*
 * Holds a weapon's owner, target, projectile type, torque spin settings and target tags.
 */
using UnityEngine;

public class WeaponBase : MonoBehaviour
{
	[HideInInspector]
	public GameObject Owner;
    [HideInInspector]
    public GameObject Target;

	public bool RigidbodyProjectile;

    public Vector3 TorqueSpeedAxis;

    public GameObject TorqueObject;

	public string[] TargetTag = { "enemy" };
}
