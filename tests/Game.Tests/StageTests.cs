/*
 * Tests StageHandler two ways. StageTests runs the desktop or Android build out of process: Prefs
 * writes a fresh prefs file with first_launch=1 and the test's own lines, such as a starting
 * level, and Jump gives Space on the desktop and a tap on the Android jump button, so one script
 * serves both. Assertions read state changes, screen listings and the prefs the game wrote back.
 * StageRulesTests sets LevelConfigurator values and calls StageHandler's static helpers directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static GameRun;

// StageHandler's jobs, each through the program as started at 1280x720: the logo is cut at 12 s, the run
// starts about 1.5 s later on a platform whose end a player who never jumps walks off at about 20 s. The two long
// runs replay a recorded play (jumps at the platform edges, cuts through the enemies ahead) for their seed.
public class StageTests
{
	const string Desktop = "--platform WindowsPlayer --seed 1", Android = "--platform Android --seed 1";
	const string Start = "12 swipe 650 650 950 300 0.2\n";

	static string Prefs(string lines)
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "first_launch=1\n" + lines);
		return path;
	}

	// Space on the desktop, the Jump button on Android.
	static string Jump(string platform, double time)
	{
		// Compares the whole option string, so every other platform string, Android here, gets the
		// tap.
		return platform == Desktop ? FormattableString.Invariant($"{time} key Space\n") : Press(platform, time, 92, 120);
	}

	[Theory]
	[InlineData(Desktop)]
	[InlineData(Android)]
	public void AGameStartsAndTheJumpAndDoubleJumpCarryThePlayerOverTheFirstGap(string platform)
	{
		// The jump at 18.8833 s is followed by a double jump at 19.4 s while still in the air; the
		// last listing, found by textLevel's last match, must show the player on the next
		// platform.
		string output = GameRun.Run(platform, Start + "16 screen\n" + Jump(platform, 18.8833) + "19 screen\n" + Jump(platform, 19.4)
			+ "19.5 screen\n22 screen\n22.5 quit\n", Prefs("howToOn=0\n"));
		Assert.Contains("player(Clone)", output);
		Assert.Matches("textLevelCounter [^\n]*\"1\"", output);
		Assert.Matches("textScore [^\n]*\"0\"", output);
		Assert.Contains("smoke01", output);
		Assert.DoesNotContain("-> 5:ENTER_STATE", output);
		Assert.Contains("player(Clone) [117,242 170x170]", output.Substring(output.LastIndexOf("textLevel")));	// standing on the next platform
	}

	[Fact]
	public void GameOverRetryRestartsFromTheSavedStartAndMenuReturnsToTheMenu()
	{
		string prefs = Prefs("howToOn=0\nstartingLevel=21\nstartingStage=3\n");
		// With no jump the player walks off into game over. Retry at (1062, 84) at 21.8 s restarts
		// from level 21, and the button at (218, 84) at 40 s returns to the menu.
		string output = GameRun.Run(Desktop, Start + "14 screen\n17 screen\n21.7 screen\n" + Press(Desktop, 21.8, 1062, 84) + "31 screen\n" + Press(Desktop, 40, 218, 84)
			+ "44 screen\n44.5 quit\n", prefs);
		// Everything before the first music line is the first listing; no firework may appear in
		// it.
		Assert.DoesNotContain("fire0", output.Substring(0, output.IndexOf("music:")));	// no firework before its burst
		Assert.Contains("fire01 [", output);
		Assert.Contains("INGAME_STATE-UPDATE_STATE -> 5:ENTER_STATE", output);	// walked off the first platform
		Assert.Contains("\"Retry\"", output);
		Assert.Contains("GAMEOVER_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE", output);
		Assert.Matches("textLevelCounter [^\n]*\"21\"", output);
		Assert.Contains("tile [-131,24 216x216]\ntile [", output);	// the retry, made at once, has a platform after its first
		Assert.Contains("GAMEOVER_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE", output);
		Assert.Contains("GameLogo", output.Substring(output.LastIndexOf("MAIN_STATE-ENTER_STATE")));
		Assert.Contains("startingLevel=21\nstartingStage=3\nstartingScore=0\nstartingBonus=0\nstartingCoins=0\nstartingKills=0", File.ReadAllText(prefs));
	}

	[Fact]
	public void LevelsAdvanceAndTheStageChangeIsTheCheckpointANewGameStartsFrom()
	{
		string prefs = Prefs("howToOn=0\nstartingLevel=10\nstartingStage=1\n");
		// Recorded play for seed 5 from level 10, stage 1: reaching level 11 moves to stage 2 and
		// saves that as the new start.
		string output = GameRun.Run("--platform WindowsPlayer --seed 5", Start + "18.8833 key Space\n19.2666 swipe 831 526 759 238 0.08\n"
			+ "19.4000 key Space\n20.6333 swipe 830 424 758 136 0.08\n20.8833 swipe 716 440 644 152 0.08\n21.1333 swipe 602 457 530 169 0.08\n"
			+ "21.1333 key Space\n23.3500 swipe 832 570 760 282 0.08\n23.5000 key Space\n24.0166 key Space\n25.3500 key Space\n"
			+ "25.8166 swipe 831 463 759 175 0.08\n25.8666 key Space\n28.5 screen\n60 quit\n", prefs);
		Assert.Matches("textLevelCounter [^\n]*\"11\"", output);
		Assert.Contains("\"CHECKPOINT!\"", output);
		Assert.Contains("houseCountry(Clone)", output);	// the platform after a short one shows its scenery
		Assert.Contains("INGAME_STATE-UPDATE_STATE -> 5:ENTER_STATE", output);
		Assert.Contains("startingLevel=11\nstartingStage=2\n", File.ReadAllText(prefs));
	}

	[Theory]
	[InlineData(Desktop)]
	[InlineData(Android)]
	public void PauseResumesAndLeavesForTheMenuAndSendingTheAppAwayPauses(string platform)
	{
		// On Android, Resume is pressed with another finger than Pause.
		string output = GameRun.Run(platform, Start + Press(platform, 16, 1227, 46) + "16.5 screen\n" + Press(platform, 17, 1062, 84).Replace("touch 0", "touch 1")
			+ "18 pause\n18.5 resume\n19 screen\n" + Press(platform, 19.5, 218, 84) + "23 screen\n23.5 quit\n", Prefs("howToOn=0\n"));
		Assert.Contains("\"Pause\"", output);
		Assert.Contains("PAUSE_STATE-EXIT_STATE -> INGAME_STATE-ENTER_STATE", output);
		// Two 4:ENTER_STATE transitions split the output into three pieces.
		Assert.Equal(3, output.Split("INGAME_STATE-UPDATE_STATE -> 4:ENTER_STATE").Length);	// the button, then the app sent away
		Assert.Contains("PAUSE_STATE-EXIT_STATE ->1-ENTER_STATE", output);
		Assert.Contains("GameLogo", output.Substring(output.LastIndexOf("ENTER_STATE")));
	}

	[Fact]
	public void AHowToPanelOpensOnTheFirstLandingResumeClosesItAndWithHintsOffNoneOpens()
	{
		// A prefs file with no howToOn line leaves the hints on, so the first listing at 16 s
		// holds the panel's bg; Resume at 16.5 s closes it before 17 s, and the prefs record
		// howTo0-show=2.
		string prefs = Prefs("");
		string output = GameRun.Run(Desktop, Start + "16 screen\n" + Press(Desktop, 16.5, 1062, 84) + "17 screen\n17.5 quit\n", prefs);
		string[] screens = output.Split("music:");
		Assert.Contains("\nbg [", screens[0]);
		Assert.DoesNotContain("\nbg [", screens[1]);
		Assert.Contains("howTo0-show=2", File.ReadAllText(prefs));
		Assert.DoesNotContain("\nbg [", GameRun.Run(Desktop, Start + "16 screen\n16.5 quit\n", Prefs("howToOn=0\n")));
	}

	[Fact]
	public void PassingTheEndPlatformAfterLevel50ClearsTheGameWithTheStartScoreReward()
	{
		string prefs = Prefs("howToOn=0\nstartingLevel=50\nstartingStage=5\n");
		// Recorded play for seed 3 from level 50, stage 5, past the end platform into the clear
		// state 6:ENTER_STATE; the tap at (640, 84) at 48 s leaves for the menu, and the prefs
		// restart at level 1 with 25000 as both starting score and bonus.
		string output = GameRun.Run("--platform WindowsPlayer --seed 3", Start + "18.8833 key Space\n19.4000 key Space\n"
			+ "19.5333 swipe 827 425 758 148 0.08\n19.7833 swipe 713 422 648 160 0.08\n20.0333 swipe 609 422 544 161 0.08\n"
			+ "22.4166 key Space\n22.9333 key Space\n23.4833 swipe 811 478 746 218 0.08\n23.7333 swipe 710 481 644 214 0.08\n"
			+ "23.9833 swipe 602 491 530 202 0.08\n26.6833 key Space\n27.2000 key Space\n27.6666 swipe 815 404 750 144 0.08\n"
			+ "27.9166 swipe 713 405 647 142 0.08\n28.1666 swipe 607 408 537 128 0.08\n30.8666 key Space\n31.3833 key Space\n"
			+ "31.8000 swipe 817 464 752 203 0.08\n32.0500 swipe 714 464 648 203 0.08\n32.3000 swipe 608 470 540 195 0.08\n"
			+ "33.0166 key Space\n33.2500 swipe 834 472 762 184 0.08\n33.5000 swipe 720 471 648 183 0.08\n33.5333 key Space\n"
			+ "33.7500 swipe 608 464 540 194 0.08\n36.4000 key Space\n36.9166 key Space\n47 screen\n" + Press(Desktop, 48, 640, 84)
			+ "52 screen\n53 quit\n", prefs);
		Assert.Contains("INGAME_STATE-UPDATE_STATE -> 6:ENTER_STATE", output);
		Assert.Contains("\"Start Score: 25.000 pts\"", output);
		Assert.Contains("GAME_CLEAR_STATE-EXIT_STATE -> MAIN_STATE-ENTER_STATE", output);
		Assert.Contains("startingLevel=1\nstartingStage=1\nstartingScore=25000\nstartingBonus=25000\n", File.ReadAllText(prefs));
	}
}

[Collection("in-process")]
public class StageRulesTests
{
	[Fact]
	public void ANewPlatformFollowsTheLastAtTheConfiguredGapAndHeight()
	{
		// The asserts read the arguments as the last platform's end x, its y and the new
		// platform's width. Over 200 draws the centre must lie 0.63 (half of 1.26) plus a 0.15 to
		// 0.25 gap past x 2, within 0.1 of y 0.5, on STAGE_Z_POS, with 1e-5 allowed for float
		// rounding.
		LevelConfigurator.MIN_X_PLATFORMS_DIST = 0.15f;
		LevelConfigurator.MAX_X_PLATFORMS_DIST = 0.25f;
		LevelConfigurator.MIN_Y_PLATFORMS_DIST = -0.1f;
		LevelConfigurator.MAX_Y_PLATFORMS_DIST = 0.1f;
		for(int i = 0; i < 200; i++)
		{
			Vector3 centre = StageHandler.NextPlatformPosition(2f, 0.5f, 1.26f);
			Assert.InRange(centre.x - 0.63f - 2f, 0.15f - 1e-5f, 0.25f + 1e-5f);
			Assert.InRange(centre.y - 0.5f, -0.1f - 1e-5f, 0.1f + 1e-5f);
			Assert.Equal(StageHandler.STAGE_Z_POS, centre.z);
		}
	}

	[Fact]
	public void OnlyPlatformTypesWithAWeightArePicked()
	{
		// Only types 3 and 7 keep a weight, 30 and 70, and the picked index is zero-based, so all
		// 1000 picks land on 2 or 6, with about 700 expected on 6 and 600 to 800 accepted.
		LevelConfigurator.PLATFORM_01_PREF = LevelConfigurator.PLATFORM_02_PREF = LevelConfigurator.PLATFORM_04_PREF = 0;
		LevelConfigurator.PLATFORM_05_PREF = LevelConfigurator.PLATFORM_06_PREF = LevelConfigurator.PLATFORM_08_PREF = 0;
		LevelConfigurator.PLATFORM_09_PREF = 0;
		LevelConfigurator.PLATFORM_03_PREF = 30;
		LevelConfigurator.PLATFORM_07_PREF = 70;
		int[] picked = new int[9];
		for(int i = 0; i < 1000; i++)
			picked[StageHandler.PickPlatformType()]++;
		Assert.Equal(1000, picked[2] + picked[6]);
		Assert.InRange(picked[6], 600, 800);
	}

	[Fact]
	public void TenLevelsMakeAStage()
	{
		// Level 11 is the first of stage 2.
		Assert.Equal(2, StageHandler.StageOfLevel(11));
	}
}
