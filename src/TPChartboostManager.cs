/*
 * Static wrapper around the Chartboost plugin for interstitials, rewarded video and the more-apps
 * page. Init hands the plugin the app ids and signatures and subscribes this class's private
 * handlers, which receive plugin callbacks only after that. The cache, check and show methods then
 * each work on one fixed location per ad kind. Of the handlers, only the more-apps cache callback
 * has a body; it relays to the public moreAppsCached event, which ClearAllEvents empties.
 */
using UnityEngine;
using System;

//More Apps Delegate Hook Method
public delegate void ChartboostCachedMoreAppsHandler();

public class TPChartboostManager
{
	//These vars need to be set to your Android Chartboost Ids
	private static string androidAppId;
    private static string androidAppSignature;

	/// <summary>
	/// Fixed location names: every video call uses the first and every interstitial call the
	/// second, so one ad of each kind is tracked.
	/// </summary>
	private static string CB_VIDEO_LOCATION = "cblocation_vid";
	private static string CB_LOCATION = "cblocation";

	// Android App ID and Signatures
	private static string CB_ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";
	private static string CB_ANDROID_APP_SIGNATURE = "YOUR_ANDROID_APP_SIGNATURE";
	
	// iOS App ID and Signatures
	private static string CB_IOS_APP_ID = "YOUR_IOS_APP_ID";
	private static string CB_IOS_APP_SIGNATURE = "YOUR_IOS_APP_SIGNATURE";

	
	//this is a custom delegate that you can use in other scripts to retrieve events
	public static event ChartboostCachedMoreAppsHandler moreAppsCached;


    public static void Init()
    {	
        androidAppId = CB_ANDROID_APP_ID;
        androidAppSignature = CB_ANDROID_APP_SIGNATURE;

        Chartboost.init(androidAppId, androidAppSignature, CB_IOS_APP_ID, CB_IOS_APP_SIGNATURE,
            true);
            

		/// EVENT Binding

		//Optional Event Binding v
		Chartboost.didCacheInterstitialEvent += DidCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += DidFailToCacheInterstitialEvent;
		Chartboost.didCacheMoreAppsEvent += DidCacheMoreAppsEvent;
        Chartboost.didFailToCacheMoreAppsEvent += DidFailToCacheMoreAppsEvent;
        Chartboost.didFinishInterstitialEvent += DidFinishInterstitialEvent;


		ChartboostAndroid.setImpressionsUseActivities(true);

    }


	/// <summary>
	/// Drops every subscriber of moreAppsCached, while the plugin subscriptions made in Init stay
	/// in place.
	/// </summary>
	public static void ClearAllEvents()
	{
		moreAppsCached = null;
	}

    public static void CacheVideo()
    {
        // Requests a video only when none is cached at the video location, so repeated calls do
        // not re-request.
        if (!Chartboost.hasCachedRewardedVideo(CB_VIDEO_LOCATION))
        {
            Chartboost.cacheRewardedVideo(CB_VIDEO_LOCATION);
        }
    }

    /// <summary>
    /// With forceCache true a new interstitial is requested even when one is already cached; with
    /// the default false, only when none is.
    /// </summary>
    public static void CacheInterstitial(bool forceCache = false)
    {
        if (forceCache || !HasCachedInterstitial())
        {
            Chartboost.cacheInterstitial(CB_LOCATION);
        }
    }

	public static bool HasCachedInterstitial()
	{
		return Chartboost.hasCachedInterstitial(CB_LOCATION);
	}

    public static bool HasCachedVideo()
    {
        return Chartboost.hasCachedRewardedVideo(CB_VIDEO_LOCATION);
    }

    /// <summary>
    /// Shows without checking the cache; HasCachedVideo and HasCachedInterstitial can be checked
    /// first.
    /// </summary>
    public static void DisplayVideo()
    {
        Chartboost.showRewardedVideo(CB_VIDEO_LOCATION);
    }


    public static void DisplayAd()
    {
        Chartboost.showInterstitial(CB_LOCATION);
    }

	public static void CacheMoreApps()
	{
		Chartboost.cacheMoreApps(null);
	}

	public static void ShowMoreApps()
	{
		Chartboost.showMoreApps(null);
	}


    //OPTIONAL EVENT HANDLING
	private static void DidCacheInterstitialEvent(string location)
	{
	}

	private static void DidFailToCacheInterstitialEvent(string location)
	{

	}

	/// <summary>
	/// Raises moreAppsCached only when it has subscribers; the location argument is ignored.
	/// </summary>
	private static void DidCacheMoreAppsEvent(string location)
	{
		//exposed custom delegate ext
		if (moreAppsCached != null)
			moreAppsCached();
	}

	private static void DidFailToCacheMoreAppsEvent(string location)
	{

	}

    private static void DidFinishInterstitialEvent(string location, string reason)
    {

    }

 
}
