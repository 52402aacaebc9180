// Stand-in for the Unity engine's other built-in components and services that the game uses:
// Camera, Animator, Animation, AudioSource, assets (Material, Texture, Sprite), TextMesh, legacy
// particles, NavMeshAgent, attributes, touch Input, PlayerPrefs (kept in a plain file) and
// JsonUtility (handing on to System.Text.Json). Nothing here renders or plays sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetFloat (string name, float value) { parameters[name] = value; }
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public bool GetBool (string name) { object v; return parameters.TryGetValue (name, out v) && (bool)v; }
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState> ();

		public IEnumerator GetEnumerator () { return states.GetEnumerator (); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Pause () { isPlaying = false; }
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class TextMesh : Component { }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct;
	}

	public class NavMeshAgent : Behaviour { }

	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type) { }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// The host sets the touches of the next frame.
	public static class Input
	{
		static Touch[] next = new Touch[0];

		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }

		public static void SetTouches (params Touch[] t) { next = t; }

		internal static void NextFrame ()
		{
			touches = next;
			next = new Touch[0];
		}
	}

	// Kept in a JSON file: GAME_PREFS names it, else playerprefs.json in the working folder.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store;
		static string path;

		static Store Data { get { if (store == null) Load (Environment.GetEnvironmentVariable ("GAME_PREFS") ?? "playerprefs.json"); return store; } }

		// Reads the file again, or starts empty when there is none.
		public static void Load (string file)
		{
			path = file;
			store = File.Exists (file) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (file)) : new Store ();
		}

		public static int GetInt (string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Data.ints[key] = value; }
		public static string GetString (string key, string defaultValue = "") { string v; return Data.strings.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetString (string key, string value) { Data.strings[key] = value; }
		public static void Save () { File.WriteAllText (path, JsonSerializer.Serialize (Data)); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) { return JsonSerializer.Serialize (obj, obj.GetType (), options); }
		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
	}
}
