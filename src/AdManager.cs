/*
 * Gathers ad-network settings as constants and static state, and holds handler methods for
 * GoogleMobileAds banner and interstitial events. The handlers only write a line through
 * CommonMethods.Log, so subscribing them to BannerView or InterstitialAd events gives a trace of
 * an ad's life: loaded or failed to load, opened, closing, closed and left the app. The static
 * members, such as the session ad count and the scene lookup of the UpsightAdmanager component,
 * are used without an instance. The handlers are instance methods, so an AdManager object is
 * needed to subscribe them.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdManager
{
    public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";

    public const int SKIP_AD_TILL = 0;

    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public const string TAPJOY_RECONNECT_ID = "YOUR_TAPJOY_RECONNECT_ID";


    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// Event tag strings, one for each point in the game flow, from launch to opening the in-app
    /// purchase screen.
    /// </summary>
    public const string PH_GAMELAUNCH = "game_launch";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_LEVELCOMPLETE = "level_complete";
    public const string PH_STOREOPEN = "store_open";
    public const string PH_MAINMENU = "main_menu";
    public const string PH_INAPPOPEN = "iap_open";

    public const int P_ANDROID = 0;
    public const int P_AMAZON = 1;

    /// <summary>
    /// PLATFORM is a compile-time constant, so any comparison of it with P_ANDROID or P_AMAZON is
    /// settled when the code is built, and changing the target store means changing this line.
    /// </summary>
    public const int PLATFORM = P_ANDROID;

    public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
    public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
    public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";

    private static bool isInterstitalLoaded = true;

    /// <summary>
    /// AD_COUNT has no storage of its own: its getter and setter go straight to the public static
    /// AD_COUNT_SESSION, so writing through either name changes both, and the count starts at 0
    /// each time the process starts.
    /// </summary>
    public static int AD_COUNT{
        get
        {
            return AD_COUNT_SESSION;
        }
        set
        {
            AD_COUNT_SESSION = value;
        }
    }
    public static int AD_COUNT_SESSION;

    public static bool TAPJOY_INIT = false;

    
    /// AdMob Banner Start ////////////////////////////////////////////////

    public static BannerView bannerView;
    /// <summary>
    /// These are static, so the whole app shares one banner slot and one interstitial slot, and
    /// both stay null until some code assigns them.
    /// </summary>
    public static InterstitialAd interstitial;


    public static void RequestAdMobInterstitial(){
       
    }
  
    public static void ShowAdmobInterstitial(){

   
        
      
    }
  
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Only the failure message from the event arguments is logged; nothing here requests
        // another ad.
        CommonMethods.Log("HandleFailedToReceiveAd event received with message: " + args.Message);

       
    }
  

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleAdOpened event received");
    }

    /// <summary>
    /// Unlike most of the other handlers this one is private, so it can only be subscribed from
    /// inside AdManager.
    /// </summary>
    void HandleAdClosing(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleAdClosing event received");

 
    }
  
    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleAdLeftApplication event received");
    }
    ////////// Banner End

    //   Interstitial Start

 
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        CommonMethods.Log(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleInterstitialClosed event received");

    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        CommonMethods.Log("HandleInterstitialLeftApplication event received");
    }


    /// AdMob Interstitial End ////////////////////////////////////////////////


    ////////////-- upsight manager start ////
        
    public static UpsightAdmanager upSightAdmanager
    {
        // Each read searches the scene again by the UpsightManager tag. If no active object
        // carries that tag, FindGameObjectWithTag returns null and the GetComponent call throws,
        // so callers that read this often may want to keep the result.
        get { return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>(); }
    }

    public static void ShowPHContent(string tag){
    }

    /// mopub starts //////
    public static void LoadMopubInterstitial(){


     
    }

    public static void ShowMopubInterstitial(){


    }

    public static void LoadMopubVideo(){
   

     
    }

    public static void ShowMopubVideo(){


    }

    public static void ShowMopub()
    {


    }

    public static void LoadMopub()
    {


    }

    /// mopub end ////

}
