/*
 * Static wrapper over the AdMob plugin for one top banner and for interstitials. Init must run
 * first, because it stores the Android ids and subscribes the handlers that keep bannerCreated and
 * forceShowAd in step with plugin callbacks. The banner is created once and afterwards only hidden
 * or shown again.
 */
using UnityEngine;


public class TPAdmobManager
{
    // const
    private const string ADMOB_INTERSTITIAL_ANDROID_ID = "YOUR_ADMOB_INTERSTITIAL_ANDROID_ID";
	private const string ADMOB_BANNER_TOP_ANDROID_ID = "YOUR_ADMOB_BANNER_TOP_ANDROID_ID";

	private const string ADMOB_INTERSTITIAL_IOS_ID = "YOUR_ADMOB_INTERSTITIAL_IOS_ID";
    private const string ADMOB_BANNER_TOP_IOS_ID = "YOUR_ADMOB_BANNER_TOP_IOS_ID";

    private static bool isBannerForMenu;
    private static bool forceShowAd;
	
	private static string androidBannerId;
	private static string androidInterstitialId;

	private static bool bannerCreated = false;
	public static void Init()
    {
		androidBannerId = ADMOB_BANNER_TOP_ANDROID_ID;
		androidInterstitialId = ADMOB_INTERSTITIAL_ANDROID_ID;

		// Each call adds the handlers again, so a second Init would run every handler twice.
		AdMob.receivedAdEvent += ReceivedAdEvent;
		AdMob.failedToReceiveAdEvent += FailedToReceiveAdEvent;

		// interstitial events
		AdMob.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;
    }
	
    public static void HideBanner()
    {
		AdMobAndroid.hideBanner( true );
	}

	public static void ShowTopBanner( bool isMenu )
    {
		isBannerForMenu = isMenu;
		// A banner that failed to load clears bannerCreated, so the next call creates it again
		// instead of unhiding it.
		if( bannerCreated )
		{
			AdMobAndroid.hideBanner( false );
		}
		else
		{
			AdMob.createBanner( androidBannerId, ADMOB_BANNER_TOP_IOS_ID, AdMobBanner.SmartBanner, AdMobLocation.TopCenter );
			bannerCreated = true;
		}
	}
	
	#region Interstitial

	public static void RequestInterstitial( bool forceShow )
    {
		forceShowAd = forceShow;
		// With forceShow true no request is sent here; the flag only makes the next received
		// interstitial display at once.
		if( !forceShow && !HasCachedInsterstitial() )
        {
			AdMob.requestInterstital( androidInterstitialId, ADMOB_INTERSTITIAL_IOS_ID );
		}
	}
	
	public static void ShowInterstitial()
    {
		AdMob.displayInterstital();
		// Clearing the flag stops later loads from showing by themselves.
		forceShowAd = false;
	}
	
	public static bool HasCachedInsterstitial()
    {
		return AdMob.isInterstitalReady();
	}

	#endregion

	#region Private

	private static void ReceivedAdEvent()
    {
	}

	private static void FailedToReceiveAdEvent( string error )
    {
		bannerCreated = false;
	}
	
	private static void InterstitialReceivedAdEvent()
    {
		if( forceShowAd )
			ShowInterstitial();
	}

	private static void InterstitialFailedToReceiveAdEvent( string error )
    {
		forceShowAd = false;
	}
	
	#endregion
}
