// Stand-in for the Google Play Game Services Android plugin: nobody is signed in; every sign-in attempt fails a frame later with authenticationFailedEvent, and scores are not submitted.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement
{
	GPGToastPlacementTop
}

public static class PlayGameServices
{
	// init tries a silent sign-in, as the plugin does.
	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
	{
		Host.Print("[play games] init");
		SignIn();
	}

	// Toasts show only for a signed-in player, and nobody signs in here: the placement is never used.
	public static void setToastSettings(GPGToastPlacement placement)
	{
	}

	public static bool isSignedIn()
	{
		return false;
	}

	public static void authenticate()
	{
		Host.Print("[play games] sign-in");
		SignIn();
	}

	private static void SignIn()
	{
		Host.Later(() =>
		{
			Host.Print("[play games] sign-in failed");
			GPGManager.authenticationFailed("no Play Games service");
		});
	}

	public static void showLeaderboards()
	{
		Host.Print("[play games] leaderboards: not signed in, none shown");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Host.Print("[play games] submit score " + score + " to " + leaderboardId + ": not signed in");
		Host.Later(() => GPGManager.submitScoreFailed(leaderboardId, "not signed in"));
	}
}

public static class GPGManager
{
#pragma warning disable 0067 // nobody signs in here, so no sign-in, sign-out or submitted score is ever reported
	public static event Action<string> authenticationSucceededEvent;
	public static event Action userSignedOutEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
#pragma warning restore 0067
	public static event Action<string> authenticationFailedEvent;
	public static event Action<string, string> submitScoreFailedEvent;

	internal static void authenticationFailed(string error)
	{
		if(authenticationFailedEvent != null)
			authenticationFailedEvent(error);
	}

	internal static void submitScoreFailed(string leaderboardId, string error)
	{
		if(submitScoreFailedEvent != null)
			submitScoreFailedEvent(leaderboardId, error);
	}
}
