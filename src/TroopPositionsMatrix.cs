/*
 * Flattens the direct children of each TLines entry into TroopPositions on Awake, line by line in
 * child order.
 */
using UnityEngine;
using System.Collections.Generic;

public class TroopPositionsMatrix : MonoBehaviour {

	public Transform[] TLines;

	public List<Transform> TroopPositions = new List<Transform> ();

	// Use this for initialization
	void Awake () {

		foreach (Transform line in TLines)
		{
			foreach(Transform position in line)
			{
				TroopPositions.Add (position);
			}
		}
    }
}
