/*
 * Calls the shared game helpers directly and checks what they change: pause and resume with the
 * sync wait, music and sound settings, animated counters and text wrapping, analytics event
 * trails, the level-up screen and troop stats. Timed helpers run as coroutines on the menu's
 * MainMenuManager. Engine.Run advances them, so each can be checked partway and after it ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game code that no button reaches, called as the game's other code would call it.
public class CallTests : GameTest
{
	/// <summary>
	/// done runs only once the yield on CommonMethods._sync has finished, so the flag it sets shows
	/// when the sync wait ended.
	/// </summary>
	static IEnumerator AfterSync (MonoBehaviour owner, Action done)
	{
		yield return CommonMethods._sync (owner);
		done ();
	}

	[Fact]
	public void PausingFreezesAnimationsAndSyncWaitsUntilResumed ()
	{
		AnimationState state = new AnimationState ();
		new GameObject ("Animated").AddComponent<Animation> ().states.Add (state);
		// Both pause calls return true; the first sets the time scale and the animation speed to
		// 0, and the second leaves a speed set in between at 0.5.
		Assert.True (CommonMethods.pauseGame ());
		Assert.Equal (0f, Constant.GAME_TIMESCALE);
		Assert.Equal (0f, state.speed);
		state.speed = 0.5f;
		Assert.True (CommonMethods.pauseGame ());
		Assert.Equal (0.5f, state.speed);

		bool resumed = false;
		MainMenuManager menu = Find<MainMenuManager> ();
		menu.StartCoroutine (AfterSync (menu, () => resumed = true));
		// One second while paused does not release the wait; resumeGame returns false and restores
		// a time scale and speed of 1, and 0.1 seconds later the coroutine has finished.
		Engine.Run (1);
		Assert.False (resumed);
		Assert.False (CommonMethods.resumeGame ());
		Assert.Equal (1f, Constant.GAME_TIMESCALE);
		Assert.Equal (1f, state.speed);
		Engine.Run (0.1f);
		Assert.True (resumed);
		state.speed = 0.5f;
		Assert.False (CommonMethods.resumeGame ());
		Assert.Equal (0.5f, state.speed);
	}

	[Fact]
	public void MusicFollowsTheSettingAndCountingPlaysTheCounterSound ()
	{
		AudioSource music = GameObject.FindGameObjectWithTag ("BGMusic").GetComponent<AudioSource> ();
		// With the MUSIC preference not yet set, handleSound stops the music; once it is stored as
		// 0, handleSound plays it.
		CommonMethods.pauseMenuMusic (true);
		Assert.False (music.isPlaying);
		CommonMethods.pauseMenuMusic (false);
		Assert.True (music.isPlaying);
		CommonMethods.handleSound ();
		Assert.False (music.isPlaying);
		PlayerPrefs.SetInt (PlayerPreferenceManager.MUSIC, 0);
		CommonMethods.handleSound ();
		Assert.True (music.isPlaying);

		AudioSource counter = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<AudioSource> ();
		Text coins = Find<TroopSelection> ().CoinsCount;
		CommonMethods.AnimateTextWithSound (Find<MainMenuManager> (), coins, 0, 10, 0.5f);
		// The counter sound is not playing right after the call but is after a second of counting;
		// with SOUND stored as 0 the count still reaches its target and the paused sound stays
		// silent.
		Assert.False (counter.isPlaying);
		Engine.Run (1);
		Assert.Equal ("10", coins.text);
		Assert.True (counter.isPlaying);
		counter.Pause ();
		PlayerPrefs.SetInt (PlayerPreferenceManager.SOUND, 0);
		CommonMethods.AnimateTextWithSound (Find<MainMenuManager> (), coins, 10, 0, 0.5f);
		Engine.Run (1);
		Assert.Equal ("0", coins.text);
		Assert.False (counter.isPlaying);
	}

	[Fact]
	public void TextCountsToItsTargetOverTimeAndLongSentencesWrap ()
	{
		Text coins = Find<TroopSelection> ().CoinsCount;
		CommonMethods.AnimateText (Find<MainMenuManager> (), coins, 0, 100, 2f);
		Engine.Run (1);
		// Counting 0 to 100 over 2 seconds must read between 40 and 60 at the halfway point, which
		// allows for frame steps, and exactly 100 after 2.1 seconds.
		Assert.InRange (int.Parse (coins.text), 40, 60);
		Engine.Run (1.1f);
		Assert.Equal ("100", coins.text);
		// With width 10, "The quick" is 9 characters and adding " brown" would make 15, so the
		// line breaks there; "brown fox" is 9, and "jumps" is left over.
		Assert.Equal ("The quick\nbrown fox\njumps", CommonMethods.ResolveTextSize ("The quick brown fox jumps", 10));
	}

	[Fact]
	public void AnalyticsTrailsAppendOnlyWhereTheirConditionsHold ()
	{
		string trail = "";
		GAEventLogger.AppendAndLogEvent (ref trail, "store");
		GAEventLogger.AppendAndLogEvent (ref trail, "buy");
		Assert.Equal ("store:buy", trail);
		Assert.Contains ("[GA] store:buy", log);
		// Of the three conditional calls only the one listing buy and none extends the trail; the
		// other two leave "store:buy" unchanged.
		GAEventLogger.AppendAndLogEvent (ref trail, "x", "missing");
		GAEventLogger.AppendAndLogEvent (ref trail, "y", "store", "buy");
		Assert.Equal ("store:buy", trail);
		GAEventLogger.AppendAndLogEvent (ref trail, "ok", "buy", "none");
		Assert.Equal ("store:buy:ok", trail);
		// AppendEvent extends the trail but adds no entry to the log, as the unchanged count
		// shows.
		int logged = log.Count;
		GAEventLogger.AppendEvent (ref trail, "quiet");
		Assert.Equal ("store:buy:ok:quiet", trail);
		Assert.Equal (logged, log.Count);
		GAEventLogger.ResetEventFlow (ref trail);
		GAEventLogger.AppendEvent (ref trail, "a");
		// After ResetEventFlow the next event follows a leading colon, unlike the first append to
		// the empty trail at the start.
		Assert.Equal (":a", trail);
	}

	[Fact]
	public void TheLevelUpScreenShowsAndTheOkButtonClosesIt ()
	{
		MainMenuManager menu = Find<MainMenuManager> ();
		menu.OnLevelUpScreen ();
		Engine.Run (0.5f);
		Assert.True (Host.Shown (menu.LevelUp));
		// After half a second the level-up screen is shown with level text "1", and tapping its OK
		// button hides it again.
		Assert.Equal ("1", menu.LevelUp.GetComponent<LevelUpScript> ().LevelText.text);
		Do ("tap levelupok", "wait 0.5");
		Assert.False (Host.Shown (menu.LevelUp));
	}

	[Fact]
	public void TroopStatsComeFromTroopsDataWithThePlayersBonuses ()
	{
		TroopsData data = Find<TroopsData> ();
		TroopInfo soldier = Find<TroopSelection> ().GridArmy1.GetComponent<GridBoxManager> ().soldiers[2].troopInfo;
		TroopInfo copter = Find<TroopSelection> ().GridArmy1.GetComponent<GridBoxManager> ().vehicles[9].troopInfo;
		// A player troop's damage, health and accuracy are the TroopsData values plus the player
		// bonuses, current health starts at the maximum, and the helicopter's fire rate gets no
		// bonus.
		Assert.Equal (data.TroopsDetail[2].attack + GameConstants.PLAYER_EXTRA_DAMAGE_VALUE, soldier.Damage);
		Assert.Equal (data.TroopsDetail[2].health + GameConstants.PLAYER_EXTRA_HEALTH_VALUE, soldier.MaxHealth);
		Assert.Equal (soldier.MaxHealth, soldier.CurrentHealth);
		Assert.Equal (data.TroopsDetail[2].accoracy + GameConstants.PLAYER_EXTRA_ACCURACY_VALUE, soldier.FiringAccoracy);
		Assert.Equal (GameConstants.TroopType.Helicopter, copter.Type);
		Assert.Equal (data.TroopsDetailTanks[9].attack + GameConstants.PLAYER_EXTRA_DAMAGE_VALUE, copter.Damage);
		Assert.Equal (data.TroopsDetailTanks[9].fire_rate, copter.FireRate);

		TroopInfo[] enemies = CommonMethods.LoadTroopsBasicData (new[] {
			new TroopInfo { Type = GameConstants.TroopType.Tank, TroopId = 2 },
			new TroopInfo { Type = GameConstants.TroopType.Helicopter, TroopId = 1 } });
		// Enemy troops get no bonus, and the lookups are offset: tank id 2 reads
		// TroopsDetailTanks[1] and helicopter id 1 reads TroopsDetailTanks[8].
		Assert.Equal (data.TroopsDetailTanks[1].attack, enemies[0].Damage);
		Assert.Equal (data.TroopsDetailTanks[8].health, enemies[1].MaxHealth);
		Assert.Equal (enemies[1].MaxHealth, enemies[1].CurrentHealth);
	}
}
