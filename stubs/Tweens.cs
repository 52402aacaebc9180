// Stand-in for the LeanTween and iTween tweening libraries: only the calls the game makes. Tweens
// move their object linearly over the frames, driven by one hidden runner object, as LeanTween's own.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { clamp }

public class LTDescr
{
	internal GameObject target;
	internal bool local, loop;
	internal Vector3 from, to;
	internal float time, elapsed;

	public LTDescr setLoopType (LeanTweenType type)
	{
		loop = type == LeanTweenType.clamp;
		return this;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr> ();

	internal static LTDescr Add (GameObject go, bool local, Vector3 to, float time)
	{
		if (runner == null) {
			tweens.Clear ();
			GameObject holder = new GameObject ("~LeanTween");
			holder.hideFlags = HideFlags.HideAndDontSave;
			runner = holder.AddComponent<LeanTween> ();
		}
		LTDescr d = new LTDescr { target = go, local = local, from = local ? go.transform.localPosition : go.transform.position, to = to, time = time };
		tweens.Add (d);
		return d;
	}

	public static LTDescr moveLocal (GameObject go, Vector3 to, float time) { return Add (go, true, to, time); }

	public static LTDescr moveLocalY (GameObject go, float y, float time)
	{
		Vector3 p = go.transform.localPosition;
		return Add (go, true, new Vector3 (p.x, y, p.z), time);
	}

	public static void cancel (GameObject go) { tweens.RemoveAll (d => d.target == go); }

	void Update ()
	{
		foreach (LTDescr d in tweens.ToArray ()) {
			if (d.target == null) {
				tweens.Remove (d);
				continue;
			}
			d.elapsed += Time.deltaTime;
			Vector3 p = Vector3.Lerp (d.from, d.to, d.time > 0f ? d.elapsed / d.time : 1f);
			if (d.local)
				d.target.transform.localPosition = p;
			else
				d.target.transform.position = p;
			if (d.elapsed >= d.time) {
				if (d.loop)
					d.elapsed = 0f;
				else
					tweens.Remove (d);
			}
		}
	}
}

public class iTween
{
	// A new move stops the one already running on that object.
	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		LeanTween.cancel (target);
		LeanTween.Add (target, false, position, time);
	}
}
