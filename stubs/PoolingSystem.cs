// Stand-in for the PoolingSystem asset: instances of the prefabs listed on the scene's
// PoolingSystem object are made once and reused after DestroyAPS puts them back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
	public GameObject[] Prefabs;
	static PoolingSystem instance;
	readonly List<GameObject> pool = new List<GameObject> ();

	public static PoolingSystem Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<PoolingSystem> ();
			return instance;
		}
	}

	public GameObject InstantiateAPS (string prefabName, Vector3 position, Quaternion rotation)
	{
		GameObject go = pool.FirstOrDefault (g => g && !g.activeSelf && g.name == prefabName);
		if (go != null) {
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive (true);
			return go;
		}
		GameObject prefab = Prefabs.FirstOrDefault (p => p.name == prefabName);
		if (prefab == null) {
			Debug.Log ("PoolingSystem has no prefab named " + prefabName);
			return null;
		}
		go = (GameObject)Instantiate (prefab, position, rotation);
		go.name = prefabName;
		pool.Add (go);
		return go;
	}

	public static void DestroyAPS (GameObject go) { go.SetActive (false); }
}
