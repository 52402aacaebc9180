/*
 * Checks the game's rules: coin checks when troops are placed and their exceptions, rank locks on
 * troops, the coin store for vehicle buyers, initial wait times, a troop's death, and back
 * navigation. Most tests start from GameTest's setup and drive the host with commands. The wait
 * test calls CommonMethods directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void PlacingChecksCoinsUnlessPracticeOrTheFreeArmyRuleApplies ()
	{
		// With 30 coins, placing a second soldier 1 is refused and the coins-finished dialogue
		// shows. Removing the first soldier refunds its 50 coins: 30 + 50 = 80.
		ChooseLevel (1, 1);
		GameConstants.PLAYER_DATA.PlayerCoins = 30;
		PlaceBoxes (2, 1);
		Assert.Equal ("1", Text ("SelectedTroops"));
		Engine.Run (0.5f);
		Assert.True (Host.Shown (Find<MainMenuManager> ().CoinsFinishDialogue));
		PlaceBoxes (1, 1);
		Assert.Equal ("80", Text ("Coins"));

		// At player level 3, two boxes are placed with only 30 coins and IsFreeArmyFlag is set.
		// Clearing leaves the coins at 30, so the free troops were never charged.
		GameConstants.PLAYER_DATA.PlayerCoins = 30;
		GameConstants.PLAYER_DATA.PlayerLevel = 3;
		PlaceBoxes (2, 2);
		Assert.True (TroopSelection.IsFreeArmyFlag);
		Assert.Equal ("2", Text ("SelectedTroops"));
		Do ("tap clear");
		Assert.Equal ("30", Text ("Coins"));

		GameConstants.PLAYER_DATA.PlayerLevel = 1;
		// In sandbox mode, soldier 10 is placed and the coins stay at 30.
		Find<TroopSelection> ().IsSandBoxMode (true);
		Do ("tap soldier 10");
		PlaceBoxes (5, 1);
		Assert.Equal ("1", Text ("SelectedTroops"));
		Assert.Equal ("30", Text ("Coins"));
	}

	[Fact]
	public void RankLocksTroopsAndLowCoinsSendVehicleBuyersToTheCoinStore ()
	{
		Do ("tap play", "wait 1", "tap single", "wait 2.5", "tap level 1", "wait 1");
		// At rank 1, soldiers[2] (soldier 3) is locked, and tapping it selects nothing. Raising
		// RankLevel to 2 makes it selectable, with troop type 0 and ID 3.
		GridBoxManager grid = Find<GridBoxManager> ();
		Assert.True (grid.soldiers[2].LockedState.activeSelf);
		Assert.False (grid.soldiers[1].LockedState.activeSelf);
		Do ("tap soldier 3");
		Assert.False (TroopSelection.isTroopSelected);
		Do ("tap vehicle 1");
		Assert.Equal (1, TroopSelection.selectedTroopType);
		GameConstants.PLAYER_DATA.RankLevel = 2;
		Do ("tap soldier 3");
		Assert.Equal (0, TroopSelection.selectedTroopType);
		Assert.Equal (3, TroopSelection.selectedTroopID);

		// With 40 coins, tapping the vehicle keeps the soldier selected, and after 0.5 seconds the
		// coin store replaces the troop screen.
		GameConstants.PLAYER_DATA.PlayerCoins = 40;
		Do ("tap vehicle 1", "wait 0.5");
		Assert.Equal (0, TroopSelection.selectedTroopType);
		MainMenuManager menu = Find<MainMenuManager> ();
		Assert.True (Host.Shown (menu.InAPPCoins));
		Assert.False (Host.Shown (menu.TroopSelectionScreen));
	}

	[Fact]
	public void InitialWaitsGrowWithArmySizeAndPlaceInBandsOfTen ()
	{
		// The TroopInfo carries only PositionIndex, and count is the army size. The checks repeat
		// 20 times, so any random spread in the result must stay inside every range. At 100
		// troops, index 85 waits 41 to 43 seconds and index 95 waits 45 to 47.
		Func<int, int, float> wait = (count, index) => CommonMethods.GetInitialWait (new TroopInfo { PositionIndex = index }, count);
		for (int i = 0; i < 20; i++) {
			Assert.InRange (wait (9, 99), 3f, 5f);
			Assert.InRange (wait (19, 99), 3f, 6f);
			Assert.InRange (wait (20, 9), 3f, 4f);
			Assert.InRange (wait (49, 25), 7f, 8f);
			Assert.InRange (wait (49, 95), 21f, 22f);
			Assert.InRange (wait (50, 5), 3f, 5f);
			Assert.InRange (wait (100, 45), 23f, 25f);
			Assert.InRange (wait (100, 85), 41f, 43f);
			Assert.InRange (wait (100, 95), 45f, 47f);
		}
	}

	[Fact]
	public void ADeadTroopLeavesItsSideDropsItsFlagAndIsGoneAfterFourSeconds ()
	{
		ChooseLevel (1, 5);
		Do ("tap go", "wait 3");
		PlayerTroopsController troops = Find<PlayerTroopsController> ();
		GameObject flagged = Find<FlagManager> ().EnemyFlag.transform.parent.gameObject;
		HealthController health = flagged.GetComponent<HealthController> ();
		// Dealing the flag carrier its full health kills it, and the enemy count drops to 2. The
		// object must still exist at 3.9 seconds and be gone by 4.1.
		health.getHitWithDamage (health.health);
		Assert.True (health.IsDead);
		Assert.Equal ("Untagged", flagged.tag);
		Assert.DoesNotContain (flagged, troops.Enemies);
		Assert.Equal (2, troops.Enemies.Count);
		Assert.Equal ("2", Text ("EnemyCount"));
		Assert.Null (Find<FlagManager> ().EnemyFlag.transform.parent);
		Assert.True (flagged.GetComponent<Animator> ().GetBool ("Death_b"));
		Assert.True (GameObject.FindGameObjectWithTag ("DieSound").GetComponent<AudioSource> ().isPlaying);
		Engine.Run (3.9f);
		Assert.True (flagged != null);
		Engine.Run (0.2f);
		Assert.True (flagged == null);
	}

	[Fact]
	public void BackOnAnEmptyStackDoesNothingAndADisallowedBackIsSwallowedOnce ()
	{
		int backs = 0;
		Action count = () => backs++;
		// Counts the times OnBackPressedEvent fires. The handler is removed in finally so later
		// tests are not affected.
		MainMenuManager.OnBackPressedEvent += count;
		try {
			MainMenuManager menu = Find<MainMenuManager> ();
			Do ("tap play", "wait 1");
			// A back press that is not allowed fires no event and sets isBackAllowed to true
			// again. The next back press fires the event once and leaves the main menu showing.
			MainMenuManager.isBackAllowed = false;
			Do ("tap back", "wait 1");
			Assert.Equal (0, backs);
			Assert.True (MainMenuManager.isBackAllowed);
			Assert.True (Host.Shown (menu.MainMenuBottomBar));
			Do ("tap back", "wait 1");
			Assert.Equal (1, backs);
			Assert.True (Host.Shown (menu.MainMenuBottomBar));
			Assert.False (Host.Shown (menu.LevelScreenBottomBar));
		} finally {
			MainMenuManager.OnBackPressedEvent -= count;
		}
	}
}
