// Stand-in for the Unity engine's object model: Object (with Unity's null), GameObject, Component,
// Behaviour and Transform. Life cycle calls go through Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave = 61 }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T Instantiate<T> (T original) where T : Object { return (T)Engine.Clone (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone (original, position, rotation); }

		public static void Destroy (Object obj) { Engine.Destroy (obj); }
		public static void DontDestroyOnLoad (Object obj) { Engine.Keep (obj); }

		public static Object FindObjectOfType (Type type) { return Engine.Find (type).FirstOrDefault (); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object { return Engine.Find (typeof (T)).Cast<T> ().ToArray (); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab, kept;
		bool active = true;
		/// <summary>
		/// Any string is accepted here, and CompareTag and FindGameObjectsWithTag only compare
		/// strings, unlike Unity, where a tag that is not defined in the project throws.
		/// </summary>
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.owner = this;
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return !destroyed && !Root.prefab; } }
		internal GameObject Root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActiveChanged (this, was);
		}

		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			Engine.SerializedDefaults (c);
			components.Add (c);
			if (InScene && activeInHierarchy && !Engine.loading)
				Engine.Awaken (c);
			return c;
		}

		internal IEnumerable<Component> All { get { return new Component[] { transform }.Concat (components); } }

		public Component GetComponent (Type type) { return All.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }

		public T[] GetComponents<T> () { return All.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			found.AddRange (go.All.Where (c => c is T && !c.destroyed).Cast<T> ());
			foreach (Transform child in go.transform)
				Collect (child.gameObject, found);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default (T);
		}

		public void SendMessage (string method)
		{
			bool received = false;
			foreach (Component c in components.ToArray ())
				received |= c is MonoBehaviour && Engine.Call (c, method);
			// Unity reports a missing receiver as an error; this stub writes an ordinary Debug.Log
			// line.
			if (!received)
				Debug.Log ("SendMessage " + method + " has no receiver on " + name);
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (g => g.tag == tag && g.InScene && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T> (); }
		public void SendMessage (string method) { owner.SendMessage (method); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool enabledCalled;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				Engine.EnabledChanged (this);
			}
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
				if (was != gameObject.activeInHierarchy)
					Engine.ActiveChanged (gameObject, was);
			}
		}

		public Vector3 position {
			// Parent scale plays no part in this stub's position, unlike Unity, where a parent's
			// scale also scales its children's positions and the parent setter adjusts localScale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) { Rotate (Quaternion.Euler (eulers), relativeTo); }
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) { Rotate (Quaternion.Euler (x, y, z), relativeTo); }
		public void Rotate (Vector3 axis, float angle, Space relativeTo = Space.Self) { Rotate (Quaternion.AngleAxis (angle, axis), relativeTo); }

		void Rotate (Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * q;
			else
				rotation = q * rotation;
		}

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Vector3 worldPosition)
		{
			if (worldPosition != position)
				rotation = Quaternion.LookRotation (worldPosition - position);
		}

		/// <summary>
		/// Only direct children whose name matches exactly are found, unlike Unity's
		/// Transform.Find, which also follows slash-separated paths.
		/// </summary>
		public Transform FindChild (string childName) { return children.FirstOrDefault (c => c.name == childName); }

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}
}
