// Stand-in for the AdMob plug-in (AdMob, AdMobAndroid, AdMobBanner, AdMobLocation), which can't be
// had here: no network. A request is answered on the engine's next frame: it fills, or, where a test
// has set noFill, it fails. A shown interstitial is used up. Each visible effect prints one line.
using System;
using UnityEngine;

public enum AdMobBanner { SmartBanner }

public enum AdMobLocation { TopCenter }

public static class AdMob
{
	public static bool noFill;
	static bool interstitialReady;

	public static event Action receivedAdEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	public static void createBanner(string androidId, string iosId, AdMobBanner type, AdMobLocation location)
	{
		Console.WriteLine("AdMob: banner made at " + location);
		Engine.NextFrame(() =>
		{
			if (noFill) failedToReceiveAdEvent?.Invoke("no fill");
			else receivedAdEvent?.Invoke();
		});
	}

	public static void requestInterstital(string androidId, string iosId)
	{
		Engine.NextFrame(() =>
		{
			Console.WriteLine(noFill ? "AdMob: interstitial failed to load" : "AdMob: interstitial loaded");
			if (noFill) interstitialFailedToReceiveAdEvent?.Invoke("no fill");
			else
			{
				interstitialReady = true;
				interstitialReceivedAdEvent?.Invoke();
			}
		});
	}

	public static bool isInterstitalReady() => interstitialReady;

	public static void displayInterstital()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Console.WriteLine("AdMob: interstitial shown");
	}
}

public static class AdMobAndroid
{
	public static void hideBanner(bool hide) => Console.WriteLine(hide ? "AdMob: banner hidden" : "AdMob: banner shown");
}
