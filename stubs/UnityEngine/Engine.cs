// Stand-in for the Unity engine's player loop: the object registry, the life cycle (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy), coroutines, Invoke, Instantiate, Destroy, scene loading and
// the frame loop that a host drives at a fixed step. Nothing here renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Pending> invokes = new List<Pending> ();
		static readonly List<Object> toDestroy = new List<Object> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static string sceneToLoad;
		static int tick;
		internal static bool loading;

		public static string LoadedScene { get; private set; }

		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		// The host's scene builders, called by Application.LoadLevel.
		public static void AddScene (string name, Action build) { scenes[name] = build; }

		// A prefab stays out of the scene until Instantiate copies it.
		public static void MarkPrefab (GameObject go) { go.prefab = true; }

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Step); i > 0; i--)
				Frame ();
		}

		public static void Frame ()
		{
			Time.deltaTime = Step;
			Time.time += Step;
			Input.NextFrame ();
			foreach (Behaviour b in Live<Behaviour> ().ToList ())
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			tick++;
			Physics.Simulate (Step);
			RunCoroutines (w => w is WaitForFixedUpdate);
			tick++;
			foreach (Behaviour b in Live<Behaviour> ().ToList ())
				if (b.started && Runs (b))
					Call (b, "Update");
			foreach (Pending p in invokes.Where (p => p.at <= Time.time + 1e-4f).ToList ()) {
				invokes.Remove (p);
				if (p.owner)
					Call (p.owner, p.method);
			}
			RunCoroutines (w => !(w is WaitForFixedUpdate) && !(w is WaitForEndOfFrame));
			tick++;
			RunCoroutines (w => w is WaitForEndOfFrame);
			FlushDestroyed ();
			if (sceneToLoad != null)
				LoadNow ();
		}

		public static void LoadLevel (string name) { sceneToLoad = name; }

		// Clears everything, kept objects too, and loads a scene at once; for a host's start and tests.
		public static void Reset ()
		{
			foreach (GameObject go in objects.Where (g => g.transform.parent == null).ToList ())
				DestroyNow (go);
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			toDestroy.Clear ();
			sceneToLoad = null;
			Time.time = 0f;
			Input.touches = new Touch[0];
		}

		static void LoadNow ()
		{
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject go in objects.Where (g => g.transform.parent == null && !g.kept && g.hideFlags != HideFlags.HideAndDontSave).ToList ())
				DestroyNow (go);
			Action build;
			if (!scenes.TryGetValue (name, out build)) {
				Debug.Log ("Scene '" + name + "' couldn't be loaded");
				return;
			}
			int first = objects.Count;
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			LoadedScene = name;
			foreach (GameObject go in objects.Skip (first).Where (g => g.transform.parent == null).ToList ())
				Activate (go);
		}

		static IEnumerable<T> Live<T> () where T : Component
		{
			return objects.Where (g => g.InScene && g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).Where (c => !c.destroyed);
		}

		static bool Runs (Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy; }

		internal static IEnumerable<Object> Find (Type type)
		{
			if (typeof (GameObject).IsAssignableFrom (type))
				return objects.Where (g => g.InScene && g.activeInHierarchy);
			return Live<Component> ().Where (c => type.IsInstanceOfType (c));
		}

		// Message methods are found by name, private ones too, on the most derived class first.
		internal static MethodInfo Method (Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == parameters);
			return methods[key] = found;
		}

		internal static bool Call (Component c, string name, params object[] args)
		{
			MethodInfo m = Method (c.GetType (), name, args.Length);
			if (m == null)
				return false;
			try {
				object result = m.Invoke (c, args);
				if (result is IEnumerator && c is MonoBehaviour)
					StartCoroutine ((MonoBehaviour)c, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException, c);
			}
			return true;
		}

		public static void LogException (Exception e, Object context)
		{
			Debug.Log (e.GetType ().Name + ": " + e.Message + " (in " + (context == null ? "?" : context.GetType ().Name) + ")\n" + e.StackTrace);
		}

		// Awake and OnEnable for one component whose object is active in the scene.
		internal static void Awaken (Component c)
		{
			if (!c.awoken) {
				c.awoken = true;
				Call (c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy) {
				b.enabledCalled = true;
				Call (b, "OnEnable");
			}
		}

		static void Activate (GameObject go)
		{
			if (!go.InScene || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToList ())
				Awaken (c);
			foreach (Transform child in go.transform)
				Activate (child.gameObject);
		}

		static void Deactivate (GameObject go, bool root)
		{
			if (!root && !go.activeSelf)
				return;
			foreach (Behaviour b in go.components.OfType<Behaviour> ().ToList ())
				Disable (b);
			foreach (Transform child in go.transform)
				Deactivate (child.gameObject, false);
		}

		static void CallOnDisable (Behaviour b)
		{
			if (b.enabledCalled) {
				b.enabledCalled = false;
				Call (b, "OnDisable");
			}
		}

		// Deactivation, unlike disabling, also ends the behaviour's coroutines.
		static void Disable (Behaviour b)
		{
			CallOnDisable (b);
			foreach (Coroutine c in coroutines.Where (c => c.owner == b))
				c.done = true;
		}

		internal static void ActiveChanged (GameObject go, bool was)
		{
			if (loading || !go.InScene || was == go.activeInHierarchy)
				return;
			if (was)
				Deactivate (go, true);
			else
				Activate (go);
		}

		internal static void EnabledChanged (Behaviour b)
		{
			if (loading || !b.gameObject.InScene || !b.gameObject.activeInHierarchy || !b.awoken)
				return;
			if (b.enabled)
				Awaken (b);
			else
				CallOnDisable (b);
		}

		internal static void Keep (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null && go.transform.parent == null)
				go.kept = true;
			else
				Debug.Log ("DontDestroyOnLoad only works for root GameObjects");
		}

		internal static void Destroy (Object obj)
		{
			if (obj && !toDestroy.Contains (obj))
				toDestroy.Add (obj);
		}

		static void FlushDestroyed ()
		{
			foreach (Object obj in toDestroy.ToList ()) {
				if (obj is GameObject)
					DestroyNow ((GameObject)obj);
				else if (obj is Component && obj) {
					Component c = (Component)obj;
					if (c is Behaviour && c.gameObject.InScene)
						Disable ((Behaviour)c);
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			toDestroy.Clear ();
		}

		static void DestroyNow (GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.InScene && go.activeInHierarchy)
				Deactivate (go, true);
			go.transform.parent = null;
			MarkDestroyed (go);
		}

		static void MarkDestroyed (GameObject go)
		{
			foreach (Transform child in go.transform)
				MarkDestroyed (child.gameObject);
			foreach (Component c in go.components)
				if (c.awoken)
					Call (c, "OnDestroy");
			foreach (Component c in go.All)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove (go);
		}

		// Coroutines run at once to their first yield; each yield says when the next step comes.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Advance (c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			c.steppedAt = tick;
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				LogException (e, c.owner);
				more = false;
			}
			if (!more || c.done) {
				c.done = true;
				coroutines.Remove (c);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds)
				c.resumeAt = Time.time + ((WaitForSeconds)c.wait).seconds;
			else if (c.wait is IEnumerator)
				c.wait = StartCoroutine (c.owner, (IEnumerator)c.wait);
		}

		static void RunCoroutines (Func<object, bool> phase)
		{
			foreach (Coroutine c in coroutines.ToList ()) {
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (c);
					continue;
				}
				if (c.steppedAt == tick || !phase (c.wait))
					continue;
				if (c.wait is WaitForSeconds && Time.time + 1e-4f < c.resumeAt)
					continue;
				if (c.wait is Coroutine && !((Coroutine)c.wait).done)
					continue;
				Advance (c);
			}
		}

		// Instantiate: copies a hierarchy; references inside it point at the copies.
		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object> ();
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToList ())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (!loading)
				Activate (copy);
			return (Object)map[original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject (source.name);
			go.tag = source.tag;
			go.SetActive (source.activeSelf);
			if (parent != null)
				go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				Component clone = (Component)Activator.CreateInstance (c.GetType (), true);
				clone.owner = go;
				go.components.Add (clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
				CopyTree (child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// On Instantiate this copies public fields, and a private field only when it is named
		/// isEnabled; Unity also copies private fields marked SerializeField.
		/// </summary>
		static IEnumerable<FieldInfo> Serialized (Type type)
		{
			for (Type t = type; t != null && t != typeof (Component) && t != typeof (object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.Name == "isEnabled") && !f.IsInitOnly && !f.IsDefined (typeof (NonSerializedAttribute)) && !typeof (Delegate).IsAssignableFrom (f.FieldType))
						yield return f;
		}

		static bool IsSerializableClass (Type t)
		{
			return t.IsClass && t != typeof (string) && !typeof (Object).IsAssignableFrom (t) && t.IsDefined (typeof (SerializableAttribute), false);
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Serialized (from.GetType ()))
				f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		static object CopyValue (object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null)
				return null;
			if (value is Object)
				return map.TryGetValue (value, out mapped) ? mapped : value;
			if (value is Array) {
				Array a = (Array)value, copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue (CopyValue (a.GetValue (i), map), i);
				return copy;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value)
					list.Add (CopyValue (item, map));
				return list;
			}
			if (IsSerializableClass (value.GetType ())) {
				object copy = Activator.CreateInstance (value.GetType (), true);
				CopyFields (value, copy, map);
				return copy;
			}
			// A public field holding an object whose class is neither an array, a generic list nor
			// [Serializable] reaches this line, so the clone shares the original's object; Unity
			// does not serialize such a field, so its clone keeps the value its own initializer
			// gave it.
			return value;
		}

		// Unity's serialization leaves no serialized array, list or [Serializable] field null.
		internal static void SerializedDefaults (Component c)
		{
			foreach (FieldInfo f in Serialized (c.GetType ()))
				if (f.GetValue (c) == null) {
					Type t = f.FieldType;
					if (t.IsArray)
						f.SetValue (c, Array.CreateInstance (t.GetElementType (), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>) || IsSerializableClass (t))
						f.SetValue (c, Activator.CreateInstance (t, true));
				}
		}
	}

	public static class Application
	{
		public static void LoadLevel (string name) { Engine.LoadLevel (name); }
	}
}
