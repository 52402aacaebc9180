using UnityEngine;

/// <summary>
/// Only holds the rifle bullet reference; it has no behaviour.
/// </summary>
public class BulletsPrefebs : MonoBehaviour {
public Bullet BulletRifle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
