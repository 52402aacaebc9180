using UnityEngine;

/// <summary>
/// Empty component; it has no effect when attached.
/// </summary>
public class TankMovementController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void Update () {
	}
}
