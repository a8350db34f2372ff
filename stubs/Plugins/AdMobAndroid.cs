// Stand-in for the AdMob Android plugin: banners are created, hidden, shown and destroyed (printed) but no ad fills them; no interstitial is ever ready or received.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	BANNER,
	SMART_BANNER
}

public enum AdMobAdPlacement
{
	BOTTOM_CENTER
}

public static class AdMobAndroid
{
	public static void init(string publisherId)
	{
		Host.Print("[admob] init");
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Host.Print("[admob] banner created " + type + " " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		Host.Print(shouldHide ? "[admob] banner hidden" : "[admob] banner shown");
	}

	public static void destroyBanner()
	{
		Host.Print("[admob] banner destroyed");
	}

	public static bool isInterstitalReady()
	{
		return false;
	}

	public static void displayInterstital()
	{
		Host.Print("[admob] interstitial: no ad");
	}

	// No ad arrives, so interstitialReceivedAdEvent is never raised.
	public static void requestInterstital(string adUnitId)
	{
		Host.Print("[admob] interstitial requested: no ad");
	}
}

public static class AdMobAndroidManager
{
#pragma warning disable 0067 // no ad service here: no interstitial is ever received
	public static event Action interstitialReceivedAdEvent;
#pragma warning restore 0067
}
