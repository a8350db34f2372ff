/*
 * Starts the Android build through GameRun with seed 1, feeds it scripted taps, alert answers and
 * screen lines, and checks the plugin log lines it prints. Press writes finger-0 taps at fixed
 * button centres. After and Before cut the output at a marker, so an assertion sees only what came
 * later or earlier, which is how order is checked. PaidPurchaseTests instead calls Program.Main in
 * this process, replaying the shared ToMenuAfterAGame script with billing switched to paid and
 * Console.Out captured, and restores both afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The Android menu jobs that go through the plugin stand-ins (alerts, billing, ads, Play Games, the store), each from
// the start of the program on 1280x720: a menu button's centre is 60 px up, the logo is sliced across y 480.
public class PluginJobTests
{
	const string Android = "--platform Android --seed 1";	// seeded: the ads test plays on until 11.5 s
	/// <summary>
	/// Button centres as "x y" text for Press. The menu row at y 60 is 108 px apart: Quit at 112,
	/// then Clear at 220, More Games at 328 and Social at 436, while Purchase sits apart at (1000,
	/// 216).
	/// </summary>
	const string Quit = "112 60", Clear = "220 60", MoreGames = "328 60", Social = "436 60", Purchase = "1000 216";
	const string SliceLogo = "8 swipe 450 480 1150 480 0.3\n";

	/// <summary>
	/// A finger-0 tap held 0.1 s, so unlike GameRun.Press it only fits touch platforms; invariant
	/// formatting keeps the decimal point, so Press(8, Quit) writes "8 touch 0 began 112 60" and
	/// "8.1 touch 0 ended 112 60" on any culture.
	/// </summary>
	static string Press(double time, string at)
	{
		return FormattableString.Invariant($"{time} touch 0 began {at}\n{time + 0.1} touch 0 ended {at}\n");
	}

	/// <summary>
	/// Returns what follows the first match, so a later Contains proves order; without the Assert a
	/// missing marker would silently return text from index line.Length - 1.
	/// </summary>
	static string After(string output, string line)
	{
		int at = output.IndexOf(line);
		Assert.True(at >= 0, "missing: " + line);
		return output.Substring(at + line.Length);
	}

	/// <summary>
	/// What precedes the first match; a missing marker fails with its name instead of throwing from
	/// Substring(0, -1).
	/// </summary>
	static string Before(string output, string line)
	{
		int at = output.IndexOf(line);
		Assert.True(at >= 0, "missing: " + line);
		return output.Substring(0, at);
	}

	[Fact]
	public void TheStartInitialisesThePluginsAndTheLicenceGatePasses()
	{
		string output = GameRun.Run(Android, "9 quit\n");
		foreach(string init in new[] { "[play games] init", "[billing] init", "[admob] init", "[chartboost] init", "[appbrain] init" })
			Assert.Contains(init, output);
		Assert.Contains("[play games] sign-in failed", After(output, "[play games] init"));
		Assert.Contains("SPLASH_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE", output);
		Assert.DoesNotContain("License Checking", output);
	}

	/// <summary>
	/// Online, Quit brings an interstitial and no alert, and the menu is still listed at 9 s, so
	/// the game went on. Offline the alert comes instead: Cancel keeps the menu, and Quit ends the
	/// run before its 13 s screen line, so no music line follows it.
	/// </summary>
	[Fact]
	public void QuitShowsTheAppBrainInterstitialOnlineAndTheQuitAlertOffline()
	{
		string online = GameRun.Run(Android, Press(8, Quit) + "9 screen\n10 quit\n");
		Assert.Contains("[appbrain] interstitial: no ad", online);
		Assert.DoesNotContain("[alert]", online);
		Assert.Contains("buttonQuit", online);

		string offline = GameRun.Run(Android + " --offline", Press(8, Quit) + "9 alert Cancel\n10 screen\n"
			+ Press(11, Quit) + "12 alert Quit\n13 screen\n14 quit\n");
		Assert.Contains("[alert] Quit Game: Do you really want to quit? [Quit] [Cancel]", offline);
		Assert.Contains("buttonQuit", After(offline, "[alert] pressed Cancel"));
		Assert.DoesNotContain("music:", After(offline, "[alert] pressed Quit"));
		Assert.DoesNotContain("[appbrain] interstitial", offline);
	}

	[Fact]
	public void ClearDataClearsTheSettingsThenRestoreRestoresNothing()
	{
		string prefs = Path.GetTempFileName();
		string output = GameRun.Run(Android, Press(8, "952 60") + Press(9, Clear) + "10 alert Clear\n11 alert Restore\n12 screen\n13 quit\n", prefs);
		Assert.Contains("[alert] Clear Data: Do you really want to clear all the game's data? [Clear] [No]", output);
		string cleared = After(output, "[alert] pressed Clear");
		Assert.Contains("[alert] Restore Purchase: Do you want to restore purchases? [Restore] [Cancel]", cleared);
		Assert.Contains("[billing] restore purchases: nothing bought", After(cleared, "[alert] pressed Restore"));
		Assert.Contains("music: intro3.6", cleared);		// the music switched off at 8 s is on again
		// Clearing removes the musicOn key altogether, while the no-ads purchase is written out as
		// 0.
		Assert.DoesNotContain("musicOn", File.ReadAllText(prefs));
		Assert.Contains("content_1_no.ads=0", File.ReadAllText(prefs));
	}

	[Fact]
	public void RemoveAdsIsAnsweredUnpaidAndAdsStay()
	{
		string prefs = Path.GetTempFileName();
		// Billing answers unpaid, the failure alert is closed with Ok at 9 s, and the logo swipe
		// at 10 s starts a game whose banner is created after that Ok.
		string output = GameRun.Run(Android, Press(8, Purchase) + "9 alert Ok\n10 swipe 450 480 1150 480 0.3\n12 quit\n", prefs);
		Assert.Contains("[billing] purchase content_1_no.ads: unpaid", output);
		Assert.Contains("[alert] Purchase Failed: Your recent purchase has failed! Please try later. [Ok]", output);
		Assert.Contains("[admob] banner created", After(output, "[alert] pressed Ok"));
		Assert.Contains("content_1_no.ads=0", File.ReadAllText(prefs));
	}

	[Fact]
	public void MoreGamesOpensThePublishersStorePageWhenNoMoreAppsAdIsCached()
	{
		string output = GameRun.Run(Android, Press(8, MoreGames) + "9 quit\n");
		Assert.Contains("[store] open market://search?q=pub:\"CyroLin Games\"", After(output, "[chartboost] cache more apps: no ad"));
	}

	[Fact]
	public void LeaderboardsTrySignInWhichFailsAndShowNothing()
	{
		string output = GameRun.Run(Android, Press(8, Social) + "9 quit\n");
		// The marker ends in a newline, so it matches the sign-in request from the Social press
		// and not the start-up "sign-in failed" line.
		Assert.Contains("[play games] sign-in failed", After(output, "[play games] sign-in\n"));
		Assert.DoesNotContain("leaderboards", output);
	}

	[Fact]
	public void AdsBannerAndInterstitialRequestsOnlineAndNoneOffline()
	{
		// A game (tutorial off), pause -> menu, then Credits -> Back: the rate prompt waits for the menu entry that counts
		// no interstitial.
		string input = ToMenuAfterAGame + Press(17, "1168 60") + Press(20, "1168 60") + "21 quit\n";
		string online = GameRun.Run(Android, input);
		string played = After(online, "[admob] banner created SMART_BANNER BOTTOM_CENTER");
		Assert.Contains("[admob] banner shown", Before(played, "INGAME_STATE-UPDATE_STATE -> 4:ENTER_STATE"));
		string menu = Before(After(played, "PAUSE_STATE-EXIT_STATE ->1-ENTER_STATE"), "MAIN_STATE-EXIT_STATE -> CREDITS_STATE-ENTER_STATE");
		Assert.Contains("[admob] banner hidden", menu);
		Assert.Contains("[admob] interstitial requested: no ad", menu);
		// The review prompt may only follow the return from Credits, not the earlier menu entry
		// that requested an interstitial.
		Assert.DoesNotContain("[review]", Before(online, "CREDITS_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE"));
		Assert.Contains("[review] ask for review", After(online, "CREDITS_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE"));

		string offline = GameRun.Run(Android + " --offline", input);
		Assert.Contains("CREDITS_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE", offline);
		Assert.DoesNotContain("[admob] banner", offline);
		Assert.DoesNotContain("[admob] interstitial", offline);
		Assert.DoesNotContain("[review]", offline);
	}

	// Tutorial off, a game started by slicing the logo, paused once faded in, then back to the menu at 13 s.
	internal const string ToMenuAfterAGame = "7 touch 0 began 1060 60\n7.1 touch 0 ended 1060 60\n" + SliceLogo
		+ "11.5 touch 0 began 1227 46\n11.6 touch 0 ended 1227 46\n13 touch 0 began 218 84\n13.1 touch 0 ended 218 84\n";
}

// Billing answers paid only here, by this test's own call, in the test process: the program is started in-process.
[Collection("in-process")]
public class PaidPurchaseTests
{
	/// <summary>
	/// Writes its own input and prefs into a fresh temp directory, because it runs Program.Main
	/// directly; the script plays a game, returns to the menu and presses Purchase at 17 s.
	/// </summary>
	[Fact]
	public void APaidRemoveAdsStoresThePurchaseDestroysTheBannerAndSaysDone()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-paid-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string input = Path.Combine(dir, "input.txt"), prefs = Path.Combine(dir, "playerprefs.txt");
		File.WriteAllText(input, PluginJobTests.ToMenuAfterAGame + "17 touch 0 began 1000 216\n17.1 touch 0 ended 1000 216\n"
			+ "18 alert Ok\n19 screen\n20 quit\n");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The paid answer is set before Main and cleared in finally together with the console, so
		// other in-process tests see unpaid billing and the real console even if Main throws.
		IABAndroid.answersPaid = true;
		try
		{
			Console.SetOut(output);
			Assert.Equal(0, Program.Main(new[] { "--platform", "Android", "--prefs", prefs, input }));
		}
		finally
		{
			IABAndroid.answersPaid = false;
			Console.SetOut(console);
		}
		// Only output from the game's banner on is checked, so the Purchase button listed on the
		// earlier menu does not count.
		string bought = output.ToString().Substring(output.ToString().IndexOf("[admob] banner created"));
		Assert.Contains("[billing] purchase content_1_no.ads: paid\n[admob] banner destroyed\n"
			+ "[alert] Purchase Done: Your recent purchased item has been received! [Ok]", bought);
		Assert.DoesNotContain("buttonPurchase", bought);
		Assert.Contains("content_1_no.ads=1", File.ReadAllText(prefs));
	}
}
