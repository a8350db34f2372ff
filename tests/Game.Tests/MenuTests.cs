using System;
using System.IO;
using Xunit;
using static GameRun;

// The main menu's jobs, each through the program as started: 1280x720, so a menu button's centre is 60 px up and the
// slid logo spans x 520-1096 around y 480.
public class MenuTests
{
	const string Desktop = "--platform WindowsPlayer --seed 1", Android = "--platform Android --seed 1";

	[Fact]
	public void TheSplashFadesIntoTheMenu()
	{
		string output = GameRun.Run(Android, "8 screen\n9 quit\n");
		Assert.Contains("SPLASH_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE", output);
		foreach(string shown in new[] { "buttonQuit", "buttonCredits", "buttonMusic", "buttonSound", "buttonHowTo", "buttonPurchase", "GameLogo", "\"Slice to play\"", "music: intro3.6" })
			Assert.Contains(shown, output);
	}

	[Theory]
	[InlineData(Desktop)]
	[InlineData(Android)]
	[InlineData("--platform WindowsEditor --seed 1")]	// a platform the game does not name takes the desktop's mouse
	public void CreditsOpenAndBackOrEscapeReturns(string platform)
	{
		string output = GameRun.Run(platform, Press(platform, 8, 1168, 60) + "10 screen\n" + Press(platform, 11, 1168, 60)
			+ Press(platform, 13, 1168, 60) + "15 key Escape\n16 quit\n");
		Assert.Contains("\"Credits\"", output);
		Assert.Equal(3, output.Split("CREDITS_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE").Length);	// Back, then Escape
	}

	[Theory]
	[InlineData(Desktop)]
	[InlineData(Android)]
	public void MusicSoundAndHowToSettingsShowStickAndReadBack(string platform)
	{
		string prefs = Path.GetTempFileName();
		string output = GameRun.Run(platform, Press(platform, 8, 952, 60) + Press(platform, 8.5, 844, 60) + Press(platform, 9, 1060, 60)
			+ "10 screen\n10.5 quit\n", prefs);
		Assert.Contains("musicOn=0", File.ReadAllText(prefs));
		Assert.Contains("soundOn=0", File.ReadAllText(prefs));
		Assert.Contains("howToOn=0", File.ReadAllText(prefs));
		foreach(string run in new[] { output, GameRun.Run(platform, "8 screen\n8.5 quit\n", prefs) })
		{
			Assert.Contains("buttonMusicOff", run);
			Assert.Contains("buttonSoundOff", run);
			Assert.Contains("buttonHowToOff", run);
			Assert.Contains("music: none", run);
		}
		output = GameRun.Run(platform, Press(platform, 8, 952, 60) + "9 screen\n9.5 quit\n", prefs);
		Assert.DoesNotContain("buttonMusicOff", output);
		Assert.Contains("music: intro3.6", output);
	}

	[Fact]
	public void ClearDataOnTheDesktopRestoresTheDefaults()
	{
		string output = GameRun.Run(Desktop, Press(Desktop, 8, 952, 60) + Press(Desktop, 8.5, 844, 60) + "9 screen\n"
			+ Press(Desktop, 10, 220, 60) + "11.5 screen\n12 quit\n");
		string after = output.Substring(output.LastIndexOf("buttonClear"));
		Assert.Contains("music: none", output);
		Assert.DoesNotContain("Off", after);
		Assert.Contains("music: intro3.6", after);
	}

	[Fact]
	public void EscapeInTheDesktopMenuQuits()
	{
		string output = GameRun.Run(Desktop, "8 key Escape\n9 screen\n10 quit\n");
		Assert.Contains("MAIN_STATE-ENTER_STATE", output);
		Assert.DoesNotContain("music:", output);	// the run ended before its screen line
	}

	[Theory]
	[InlineData(Desktop)]
	[InlineData(Android)]
	public void ASwipeAcrossTheLogoStartsAGameATapDoesNot(string platform)
	{
		// On Android a touch that the system cancels first ends its slice, so the next finger cuts.
		string cancelled = platform == Android ? "7 touch 1 began 640 650\n7.1 touch 1 canceled 640 650\n" : "";
		string output = GameRun.Run(platform, cancelled + "8 swipe 400 480 1200 480 0.3\n12 screen\n13 quit\n");
		Assert.Contains("MAIN_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE", output);
		Assert.Contains("music: tema2.1_A_final", output);	// played once StageHandler.Init has run
		output = GameRun.Run(platform, Press(platform, 8, 640, 650) + "11 screen\n11.5 quit\n");
		Assert.DoesNotContain("INGAME_STATE", output);
		Assert.Contains("GameLogo", output);
	}
}
