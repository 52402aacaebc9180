using UnityEngine;

/// <summary>
/// Coin packs bought from the app store. Coins are credited only when the store answers paid.
/// </summary>
public class InAppHandler {
	public static readonly int[] PackCoins = { 1000, 2500, 5000, 10000, 25000 };

	public static void Purchase_Coins1 () { PurchaseCoins (1); }
	public static void Purchase_Coins2 () { PurchaseCoins (2); }
	public static void Purchase_Coins3 () { PurchaseCoins (3); }
	public static void Purchase_Coins4 () { PurchaseCoins (4); }
	public static void Purchase_Coins5 () { PurchaseCoins (5); }

	static void PurchaseCoins (int pack) {
		if (!BillingStore.Purchase ("coins" + pack))
			return;
		GameConstants.PLAYER_DATA.AddCoins (PackCoins[pack - 1]);
		TroopSelection troopSelection = Object.FindObjectOfType<TroopSelection> ();
		if (troopSelection != null)
			troopSelection.setCoinsCountText ();
		else
			CommonMethods.SetPlayerData (GameConstants.PLAYER_DATA);
	}
}
