// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions, Time and Debug. The
// scheduling itself is in Engine (Engine.cs).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }

		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = Engine.Method (GetType (), methodName, 0);
			return m == null ? null : StartCoroutine ((IEnumerator)m.Invoke (this, null));
		}

		public void StopAllCoroutines () { Engine.coroutines.ForEach (c => { if (c.owner == this) c.done = true; }); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Pending { owner = this, method = methodName, at = Time.time + time }); }

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (p => p.owner == this && p.method == methodName); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int steppedAt;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public class WaitForEndOfFrame { }

	public static class Time
	{
		/// <summary>
		/// Plain settable fields in this stub, whereas Unity's Time.deltaTime and Time.time are
		/// read-only properties.
		/// </summary>
		public static float deltaTime;
		public static float time;
	}

	public static class Debug
	{
		public static System.Action<string> OnLog = System.Console.WriteLine;

		public static void Log (object message) { OnLog (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}
}
