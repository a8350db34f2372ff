// Stand-in for the store-opener Android plugin: prints the store page the device would open.
using UnityEngine;

public static class AndroidStoreFacade
{
	public static void OpenAndroidStore(string url)
	{
		Host.Print("[store] open " + url);
	}
}
