// Stand-in for the Chartboost plug-in (Chartboost, ChartboostAndroid), which can't be had here: no
// network. A cache request is answered on the engine's next frame: it fills, or, where a test has set
// noFill, it fails. Cached ads are kept per location, and a shown one is used up. Each visible
// effect prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	public static bool noFill;
	static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();

	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action<string> didCacheMoreAppsEvent;
	public static event Action<string> didFailToCacheMoreAppsEvent;
	public static event Action<string, string> didFinishInterstitialEvent;

	public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature, bool enabled) { }

	public static void cacheInterstitial(string location) =>
		Cache("interstitial", location, interstitials, l => didCacheInterstitialEvent?.Invoke(l), l => didFailToCacheInterstitialEvent?.Invoke(l));

	public static void cacheRewardedVideo(string location) => Cache("rewarded video", location, videos, null, null);

	public static void cacheMoreApps(string location) =>
		Cache("more apps", location, null, l => didCacheMoreAppsEvent?.Invoke(l), l => didFailToCacheMoreAppsEvent?.Invoke(l));

	public static bool hasCachedInterstitial(string location) => interstitials.Contains(location);

	public static bool hasCachedRewardedVideo(string location) => videos.Contains(location);

	public static void showInterstitial(string location)
	{
		if (Show("interstitial", location, interstitials)) didFinishInterstitialEvent?.Invoke(location, "closed");
	}

	public static void showRewardedVideo(string location) => Show("rewarded video", location, videos);

	public static void showMoreApps(string location) => Console.WriteLine("Chartboost: more apps shown");

	static void Cache(string kind, string location, HashSet<string> cache, Action<string> cached, Action<string> failed)
	{
		Engine.NextFrame(() =>
		{
			Console.WriteLine("Chartboost: " + kind + (noFill ? " failed to cache at " : " cached at ") + location);
			if (noFill) failed?.Invoke(location);
			else
			{
				cache?.Add(location);
				cached?.Invoke(location);
			}
		});
	}

	static bool Show(string kind, string location, HashSet<string> cache)
	{
		if (!cache.Remove(location)) return false;
		Console.WriteLine("Chartboost: " + kind + " shown at " + location);
		return true;
	}
}

public static class ChartboostAndroid
{
	public static void setImpressionsUseActivities(bool value) { }
}
