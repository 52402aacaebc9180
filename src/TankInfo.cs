/*
 * Extends TroopInfo with a MovementSpeed value set in the inspector.
 */
using UnityEngine;

public class TankInfo : TroopInfo {
	
	public float MovementSpeed;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
