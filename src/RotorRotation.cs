/*
 * Spins this object about axis at RotorRotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class RotorRotation : MonoBehaviour {
	
	public float RotorRotationSpeed = 1000f;
	public Vector3 axis = Vector3.back;

	void Start () {
		
	}
	
	void Update () {
		transform.Rotate(axis, RotorRotationSpeed * Time.deltaTime);
	}
}
