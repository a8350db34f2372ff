// Stand-in for the AppBrain (AppLift) Android plugin: no ad service, so an interstitial shows nothing.
using UnityEngine;

namespace AppLift
{
	public static class AppBrain
	{
		public static void Init()
		{
			Host.Print("[appbrain] init");
		}

		public static AdService GetAds()
		{
			return new AdService();
		}
	}

	public class AdService
	{
		public void ShowInterstitial()
		{
			Host.Print("[appbrain] interstitial: no ad");
		}
	}
}
