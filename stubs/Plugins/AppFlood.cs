// Stand-in for the AppFlood Android plugin: no ad is ever loaded, so Preload never calls back and a full-screen show has nothing to show.
using UnityEngine;

public static class AppFlood
{
	public const int AD_FULLSCREEN = 1;
	public const int LIST_GAME = 1;

	public static void Preload(int adType, int listType, string gameObjectName, string callbackMethodName)
	{
		Host.Print("[appflood] preload: no ad");
	}

	public static void ShowFullScreen()
	{
		Host.Print("[appflood] full screen: no ad");
	}
}
