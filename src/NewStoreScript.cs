using UnityEngine;

/// <summary>
/// The store menu panel; MainMenuManager only holds a reference to it.
/// </summary>
public class NewStoreScript : MonoBehaviour {
}
