using UnityEngine;

/// <summary>
/// Marks a flag object, so a dying troop can leave its flag behind.
/// </summary>
public class FlagEmptyScript : MonoBehaviour {
}
