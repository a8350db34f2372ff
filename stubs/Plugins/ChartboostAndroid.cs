// Stand-in for the Chartboost Android plugin: nothing is ever cached; each cache request fails with its failure event a frame later, and a show has no ad to show.
using System;
using UnityEngine;

public static class ChartboostAndroid
{
	private const string LOCATION = "Default";

	/// <summary>
	/// The app id, signature and first-session flag are ignored in this stub, whereas the plugin
	/// starts its Chartboost session with them.
	/// </summary>
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Host.Print("[chartboost] init");
	}

	public static bool hasCachedInterstitial()
	{
		return false;
	}

	public static void cacheInterstitial()
	{
		Host.Print("[chartboost] cache interstitial: no ad");
		Host.Later(() => ChartboostAndroidManager.didFailToCacheInterstitial(LOCATION));
	}

	public static void showInterstitial()
	{
		Host.Print("[chartboost] interstitial: no ad");
	}

	public static bool hasCachedMoreApps()
	{
		return false;
	}

	public static void cacheMoreApps()
	{
		Host.Print("[chartboost] cache more apps: no ad");
		Host.Later(ChartboostAndroidManager.didFailToCacheMoreApps);
	}

	public static void showMoreApps()
	{
		Host.Print("[chartboost] more apps: no ad");
	}
}

public static class ChartboostAndroidManager
{
#pragma warning disable 0067 // no ad service here: nothing is ever cached
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
#pragma warning restore 0067
	public static event Action<string> didFailToCacheInterstitialEvent;
	public static event Action didFailToCacheMoreAppsEvent;

	internal static void didFailToCacheInterstitial(string location)
	{
		if(didFailToCacheInterstitialEvent != null)
			didFailToCacheInterstitialEvent(location);
	}

	internal static void didFailToCacheMoreApps()
	{
		if(didFailToCacheMoreAppsEvent != null)
			didFailToCacheMoreAppsEvent();
	}
}
