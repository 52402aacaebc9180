/*
 * A TroopInfo subclass that adds no data or behaviour of its own.
 */
using UnityEngine;

public class SoldierInfo : TroopInfo {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
