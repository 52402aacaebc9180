// Stand-in for the ad networks (Google Mobile Ads, Upsight, Tapdaq): plain types that let the game's
// code run. No ad is ever loaded or shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView { }

	public class InterstitialAd { }

	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message;
	}
}

public class UpsightAdmanager : MonoBehaviour { }

public class TapdaqManager : MonoBehaviour
{
	public bool isAdAvailable;

	public bool getIsMainMenuAdLoaded () { return false; }
	public void showMainMenu () { }
	public void HideMainMenuAd () { }
}
