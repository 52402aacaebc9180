/*
 * Boots the game and then drives it from typed commands. Start registers the two scene builders
 * from Scenes, reads the saved player data, loads the Menus scene and runs one frame. Command
 * splits a line into words and dispatches it. "tap" goes through Tap, which finds the button in
 * Scenes.Buttons, checks it can be pressed, calls its handler and runs a frame. "drag" and "pinch"
 * go through Gesture, which feeds made-up touches one frame at a time. "look" returns a text
 * report of the current scene.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the player's data and the first scene, runs the frames and turns typed
/// commands into a player's taps and touches.
/// </summary>
public static class Host
{
	public static void Start ()
	{
		// The scene names given to AddScene are the names that Application.LoadLevel receives
		// below.
		Engine.Reset ();
		Engine.AddScene ("Menus", Scenes.Menus);
		Engine.AddScene ("GameplayScene", Scenes.Gameplay);
		// The player data is read before the first scene is loaded, so the Menus components find
		// GameConstants.PLAYER_DATA already set.
		GameConstants.PLAYER_DATA = CommonMethods.GetPlayerData ();
		Application.LoadLevel ("Menus");
		Engine.Frame ();
	}

	public static string Command (string line)
	{
		// A null separator array splits on whitespace, and RemoveEmptyEntries drops repeated
		// spaces, so "  tap  level 3" gives the words tap, level and 3.
		string[] w = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return "";
		// Words are parsed with the invariant culture, so "1.5" reads the same on any machine. A
		// missing word throws IndexOutOfRangeException and a non-number throws FormatException;
		// Program.Main catches both.
		Func<int, float> arg = i => float.Parse (w[i], CultureInfo.InvariantCulture);
		switch (w[0]) {
		case "tap":
			// The index is parsed as a float and then truncated: "tap level 2.9" presses level 2,
			// and a tap with no index passes 0.
			return w.Length > 1 ? Tap (w[1], w.Length > 2 ? (int)arg (2) : 0) : "tap what?\n";
		case "wait":
			Engine.Run (arg (1));
			return "";
		case "drag":
			Gesture (new Vector2 (arg (1), arg (2)), new Vector2 (arg (3), arg (4)), null, null);
			return "";
		case "pinch":
			Camera cam = Camera ();
			// For "pinch a b", two fingers sit on a horizontal line through the screen centre,
			// each a/2 from it, and move apart until they are b/2 from it. On an 800x600 screen,
			// "pinch 100 300" starts them at x 350 and 450 and ends them at x 250 and 550.
			Vector2 c = new Vector2 (cam.pixelWidth / 2, cam.pixelHeight / 2), half = new Vector2 (0.5f, 0);
			Gesture (c - half * arg (1), c - half * arg (2), c + half * arg (1), c + half * arg (2));
			return "";
		case "look":
			return Look ();
		default:
			return "unknown command: " + w[0] + "\n";
		}
	}

	static Camera Camera ()
	{
		Camera cam = UnityEngine.Object.FindObjectOfType<Camera> ();
		// A scene without a camera still gives pinch and look a camera to read.
		return cam != null ? cam : new Camera ();
	}

	static string Tap (string name, int n)
	{
		Scenes.Press press;
		if (!Scenes.Buttons.TryGetValue (name, out press))
			return "no button " + name + "\n";
		GameObject target;
		try {
			// Target can throw for an index that has no button, for example "tap level 0" reading
			// levels[-1]. That case is reported like an unknown button.
			target = press.Target (n);
		} catch (Exception) {
			return "no button " + name + " " + n + "\n";
		}
		Button button = target == null ? null : target.GetComponent<Button> ();
		// A null target, which the soldier and vehicle entries return while the tutorial blocker
		// is up, is refused in the same way as a disabled, inactive or off-screen button.
		if (button == null || !button.enabled || !target.activeInHierarchy || !OnScreen (target.transform))
			return name + " can't be pressed now\n";
		try {
			// An exception from the handler is logged against the button, and the frame below
			// still runs.
			press.Handler (n);
		} catch (Exception e) {
			Engine.LogException (e, button);
		}
		Engine.Frame ();
		return "";
	}

	// The menu panels stay active and are slid off screen; a button is on screen when every panel above it is shown.
	static bool OnScreen (Transform t)
	{
		// Walks from the button up through its parents, so a hidden panel at any level hides the
		// button.
		for (; t != null; t = t.parent) {
			AnimateTweenUsingPositionArray panel = t.GetComponent<AnimateTweenUsingPositionArray> ();
			if (panel != null && !Shown (panel))
				return false;
		}
		return true;
	}

	/// <summary>
	/// A panel that is still sliding in counts as hidden until it reaches Positions[1].
	/// </summary>
	public static bool Shown (AnimateTweenUsingPositionArray panel) { return panel.transform.localPosition == panel.Positions[1]; }

	// One or two fingers move in a straight line over ten frames.
	static void Gesture (Vector2 from0, Vector2 to0, Vector2? from1, Vector2? to1)
	{
		const int steps = 10;
		// last1 is only read when a second finger exists.
		Vector2 last0 = from0, last1 = from1 ?? Vector2.zero;
		// i runs from 0 to 11, giving 12 frames. Frame 0 begins at the start point. Frames 1 to 10
		// move t from 0.1 to 1. Frame 11 ends at the end point, because t is clamped to 1, so its
		// deltaPosition is zero.
		for (int i = 0; i <= steps + 1; i++) {
			float t = Math.Min (i, steps) / (float)steps;
			TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
			Vector2 p0 = from0 + (to0 - from0) * t;
			Touch first = new Touch { fingerId = 0, position = p0, deltaPosition = p0 - last0, phase = phase };
			last0 = p0;
			if (from1.HasValue) {
				Vector2 p1 = from1.Value + (to1.Value - from1.Value) * t;
				Input.SetTouches (first, new Touch { fingerId = 1, position = p1, deltaPosition = p1 - last1, phase = phase });
				last1 = p1;
			} else
				Input.SetTouches (first);
			Engine.Frame ();
		}
	}

	public static string Look ()
	{
		StringBuilder s = new StringBuilder ("[" + Engine.LoadedScene + "]\n");
		// Lists the slide panels at their shown position, and then every LevelWinFail that
		// FindObjectsOfType returns. FindObjectsOfType skips inactive objects, so a result panel
		// appears only while it is active.
		string[] shown = UnityEngine.Object.FindObjectsOfType<AnimateTweenUsingPositionArray> ()
			.Where (Shown).Select (p => p.name).Concat (UnityEngine.Object.FindObjectsOfType<LevelWinFail> ().Select (p => p.name)).ToArray ();
		if (shown.Length > 0)
			s.Append ("panels: " + string.Join (", ", shown) + "\n");
		GameObject holder = GameObject.FindGameObjectWithTag ("cameraholder");
		if (holder != null) {
			Vector3 p = holder.transform.position;
			Camera cam = Camera ();
			s.Append (string.Format (CultureInfo.InvariantCulture, "camera at {0:F1} {1:F1} {2:F1} turned {3:F0}, pitch {4:F0}, field of view {5:F1}\n",
				p.x, p.y, p.z, holder.transform.eulerAngles.y, cam.transform.localEulerAngles.x, cam.fieldOfView));
		}
		// Labels that are disabled or empty are left out of the report.
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ().Where (t => t.enabled && t.text != ""))
			s.Append (t.name + ": " + t.text + "\n");
		foreach (TroopController troop in UnityEngine.Object.FindObjectsOfType<TroopController> ())
			s.Append (troop.name + " " + (troop.info.IsPlayer ? "player" : "enemy") + " health " + Math.Max (0, troop.health.health)
				+ (troop.GetComponentInChildren<FlagEmptyScript> () != null ? " flag" : "") + "\n");
		return s.ToString ();
	}
}
