/*
 * Converts objects to and from JSON strings using Unity's JsonUtility.
 */
using UnityEngine;

public class JsonController {
	public static string GetJSONFromObject (object obj) {
		return JsonUtility.ToJson (obj);
	}

	public static T GetValueFromJSON<T> (string json) {
		return JsonUtility.FromJson<T> (json);
	}
}
