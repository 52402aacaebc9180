using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game through the host on a PlayerPrefs file of its own, with a fixed random seed.
/// The tutorials count as done.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> log = new List<string> ();

	protected GameTest ()
	{
		Engine.Reset ();
		FreshPrefs ();
		PreferenceManager.SetCompletedTutorial1 (1);
		PreferenceManager.SetCompletedTutorialGameplay (1);
		Constant.CURRENT_LVL = 1;
		GameConstants.IsFromNextButton = false;
		GameConstants.isSandBoxMode = false;
		CommonMethods.resumeGame ();
		MainMenuManager.isBackAllowed = true;
		UnityEngine.Random.InitState (7);
		Debug.OnLog = log.Add;
		Host.Start ();
		Engine.Run (1);
	}

	protected static void FreshPrefs ()
	{
		PlayerPrefs.Load (Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json"));
	}

	// Runs the commands and returns what the host answered.
	protected static string Do (params string[] commands)
	{
		return string.Concat (commands.Select (Host.Command));
	}

	protected static T Find<T> () where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T> (); }

	protected static string Text (string name) { return UnityEngine.Object.FindObjectsOfType<Text> ().First (t => t.name == name).text; }

	// Taps each box once, waiting out the half-second lock between taps.
	protected static void PlaceBoxes (int first, int count)
	{
		for (int i = first; i < first + count; i++)
			Assert.Equal ("", Do ("tap box " + i, "wait 0.6"));
	}

	protected static void ChooseLevel (int level, int soldiers)
	{
		Assert.Equal ("", Do ("tap play", "wait 1", "tap single", "wait 2.5", "tap level " + level, "wait 1", "tap soldier 1"));
		PlaceBoxes (1, soldiers);
	}

	protected static void WaitForResult (float seconds)
	{
		GameplayUIController ui = Find<GameplayUIController> ();
		for (float t = 0; t < seconds && !ui.WinPanel.activeSelf && !ui.FailPanel.activeSelf; t += 1)
			Engine.Run (1);
	}
}
