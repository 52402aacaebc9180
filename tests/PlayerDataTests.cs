/*
 * Checks that player data written through CommonMethods comes back after the prefs file is
 * reloaded, and that a coin pack credits coins only when the store answers paid. These tests use a
 * reset engine and their own prefs file, without starting the host. The assembly attribute turns
 * off parallel test runs, since tests share static state such as Engine and GameConstants.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class PlayerDataTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own file name.
	/// </summary>
	readonly string file = Path.Combine (Path.GetTempPath (), "prefs-" + System.Guid.NewGuid () + ".json");

	public PlayerDataTests ()
	{
		Engine.Reset ();
		PlayerPrefs.Load (file);
	}

	[Fact]
	public void SavedPlayerDataComesBackFromTheFileAndANewPlayerStartsAtLevelOne ()
	{
		PlayerGameData fresh = CommonMethods.GetPlayerData ();
		Assert.Equal (1, fresh.PlayerLevel);
		Assert.Equal (1, fresh.RankLevel);
		Assert.True (fresh.PlayerCoins >= 5 * 50);

		fresh.PlayerLevel = 7;
		fresh.PlayerFlagID = 3;
		fresh.SubtractCoins (120);
		CommonMethods.SetPlayerData (fresh);
		// Loading the same file again means the values read afterwards must come back through what
		// SetPlayerData wrote.
		PlayerPrefs.Load (file);
		PlayerGameData saved = CommonMethods.GetPlayerData ();
		Assert.Equal (7, saved.PlayerLevel);
		Assert.Equal (3, saved.PlayerFlagID);
		Assert.Equal (fresh.PlayerCoins, saved.PlayerCoins);
	}

	[Fact]
	public void ACoinOfferCreditsThePackOnlyWhenTheStoreAnswersPaid ()
	{
		GameConstants.PLAYER_DATA = CommonMethods.GetPlayerData ();
		int coins = GameConstants.PLAYER_DATA.PlayerCoins;
		// The paid answer is switched off again in finally, so a throwing purchase cannot leave
		// later tests with a paid store.
		BillingStore.SetAnswerPaid (false);
		new GameObject ().AddComponent<InAppUIManager> ().Coins_Offer2 ();
		Assert.Equal (coins, GameConstants.PLAYER_DATA.PlayerCoins);

		BillingStore.SetAnswerPaid (true);
		try {
			InAppHandler.Purchase_Coins2 ();
		} finally {
			BillingStore.SetAnswerPaid (false);
		}
		// PackCoins[1] is the second pack's amount. Both the in-memory data and the stored data
		// must gain exactly that amount.
		Assert.Equal (coins + InAppHandler.PackCoins[1], GameConstants.PLAYER_DATA.PlayerCoins);
		Assert.Equal (coins + InAppHandler.PackCoins[1], CommonMethods.GetPlayerData ().PlayerCoins);
	}
}
