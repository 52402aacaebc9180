/*
 * Drives the menu and troop-selection screens through text commands sent to the host, then checks
 * which panels show, what the labels read and the static game state. Each test starts from the
 * state built by GameTest's constructor: fresh prefs, tutorials marked done, seed 7 and one second
 * already run. A command the host accepts answers with an empty string, and a refused tap answers
 * with a message. Waits between taps let screen transitions finish before the next tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PlayOpensTheLevelScreenAndBackReturnsToTheMainMenu ()
	{
		MainMenuManager menu = Find<MainMenuManager> ();
		Assert.True (Host.Shown (menu.MainMenuBottomBar));
		// The level screen is not open yet, so the host refuses this tap with a message.
		Assert.Equal ("level can't be pressed now\n", Do ("tap level 3"));
		Do ("tap play", "wait 1");
		Assert.True (Host.Shown (menu.LevelScreenBottomBar));
		Assert.False (Host.Shown (menu.MainMenuBottomBar));
		Do ("tap back", "wait 1");
		Assert.True (Host.Shown (menu.MainMenuBottomBar));
		Assert.False (Host.Shown (menu.LevelScreenBottomBar));
		Assert.Contains ("panels: TopBar, MainMenuBottomBar", Host.Look ());
	}

	[Fact]
	public void PlacingATroopCostsItsPriceAndRemovingItRefundsIt ()
	{
		// Soldier 2 on box 3 drops the coins from 500 to 400, so it costs 100. Tapping the same
		// box again removes it and refunds the full price, and the saved player data shows 500 as
		// well.
		Do ("tap play", "wait 1", "tap single", "wait 2.5", "tap level 1", "wait 1", "tap soldier 2");
		PlaceBoxes (3, 1);
		Assert.Equal ("400", Text ("Coins"));
		Assert.Equal ("1", Text ("SelectedTroops"));
		Assert.Equal (3, GameConstants.PlayerSelectedTroops.Single ().PositionIndex);
		PlaceBoxes (3, 1);
		Assert.Equal ("500", Text ("Coins"));
		Assert.Equal ("0", Text ("SelectedTroops"));
		Assert.Empty (GameConstants.PlayerSelectedTroops);
		Assert.Equal (500, CommonMethods.GetPlayerData ().PlayerCoins);

		TroopSelection selection = Find<TroopSelection> ();
		// Engine.Frame lets the destroy take effect. Re-enabling the selection screen must then
		// hide waitingBG, even though it was switched on just before.
		Object.Destroy (Find<TapdaqManager> ().gameObject);
		Engine.Frame ();
		selection.gameObject.SetActive (false);
		selection.waitingBG.SetActive (true);
		selection.gameObject.SetActive (true);
		Assert.False (selection.waitingBG.activeSelf);
	}

	[Fact]
	public void LevelTwoNeedsExactlyItsCapacityAndBringsItsEnemies ()
	{
		// ChooseLevel fills boxes 1 to 5, which is below level 2's TotalTroops of 7. Go is refused
		// while the scene stays on Menus and the warning shows. Once the selection reads 7, Go
		// loads the gameplay scene with 7 players and 4 enemies.
		ChooseLevel (2, 5);
		Assert.Equal (2, Constant.CURRENT_LVL);
		Assert.Equal ("7", Text ("TotalTroops"));
		Do ("tap go", "wait 1");
		Assert.Equal ("Menus", Engine.LoadedScene);
		Assert.True (Find<TroopSelection> ().WarningText.activeSelf);
		PlaceBoxes (6, 3);
		Assert.Equal ("7", Text ("SelectedTroops"));
		Do ("tap go", "wait 4");
		Assert.Equal ("GameplayScene", Engine.LoadedScene);
		PlayerTroopsController troops = Find<PlayerTroopsController> ();
		Assert.Equal (7, troops.Players.Count);
		Assert.Equal (4, troops.Enemies.Count);
		Assert.Equal ("4", Text ("EnemyCount"));
	}

	[Fact]
	public void AFirstRunsMenuTutorialLocksTheMenuUntilGo ()
	{
		// Resetting the engine and taking fresh prefs without the tutorial flags makes the host
		// start the first-run menu tutorial.
		Engine.Reset ();
		FreshPrefs ();
		Host.Start ();
		Engine.Run (0.5f);
		Assert.NotEqual ("", Do ("tap play"));
		Assert.Equal ("single can't be pressed now\n", Do ("tap single"));
		// Once the tutorial has run 3.5 seconds more, the ChooseLevel taps go through. Soldier 2
		// and Go stay refused until one more box is placed. After that, Go loads gameplay, stores
		// the tutorial as completed and logs its end event.
		Engine.Run (3.5f);
		Assert.NotEqual ("", Do ("tap coins"));
		ChooseLevel (1, 5);
		Assert.Equal ("soldier can't be pressed now\n", Do ("tap soldier 2"));
		Assert.NotEqual ("", Do ("tap go"));
		PlaceBoxes (6, 1);
		Assert.Equal ("5", Text ("SelectedTroops"));
		Assert.Equal ("", Do ("tap go", "wait 1"));
		Assert.Equal ("GameplayScene", Engine.LoadedScene);
		Assert.Equal (1, PreferenceManager.GetCompletedTutorial1 ());
		Assert.Contains ("[GA] Tutorial:MenuTutorial:End", log);
	}

	[Fact]
	public void ATapOnNoButtonOrOnAFailingHandlerIsAnsweredAndPlayGoesOn ()
	{
		// A name that matches no button gets an answer naming it. Offer 9 throws inside its
		// handler, the exception reaches the log through Debug.OnLog, and the next tap is still
		// accepted.
		Assert.Equal ("no button Level1\n", Do ("tap Level1"));
		Do ("tap coins", "wait 1", "tap offer 9");
		Assert.Contains (log, l => l.StartsWith ("IndexOutOfRangeException"));
		Assert.Equal ("", Do ("tap offer 1"));
	}
}
