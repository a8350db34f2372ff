/*
 * Calls the game's static scoring and sign-in backlog code directly in this process, setting the
 * static fields and PlayerPrefs each test reads before acting. The in-process collection keeps
 * these tests from running alongside the others that change the same statics.
 */
using UnityEngine;
using Xunit;

// The scoring and score-backlog rules that the game's jobs rest on, through the game's own static code.
[Collection("in-process")]
public class ScoreRulesTests
{
	[Fact]
	public void ComboHitsMultiplyTheScoreAndPenaltiesStopAtZero()
	{
		ScoreHandler.textComboTransform = new GameObject("TextCombo").transform;
		ScoreHandler.currentScore = 0;
		ScoreHandler.currentHitsCombo = 0;

		for(int hit = 1; hit <= 4; hit++)
			ScoreHandler.ComputeScore(10, true);
		Assert.Equal(40f, ScoreHandler.currentScore);
		ScoreHandler.ComputeScore(10, true);		// fifth hit: x2
		Assert.Equal(60f, ScoreHandler.currentScore);
		for(int hit = 6; hit <= 10; hit++)
			ScoreHandler.ComputeScore(10, true);	// hits 6-9 x2, hit 10 x3
		// Trace: hits 1-4 give 40, hit 5 adds 20 to reach 60, hits 6-9 add 80 to reach 140, and
		// hit 10 adds 30 to reach 170.
		Assert.Equal(170f, ScoreHandler.currentScore);
		Assert.Equal(10, ScoreHandler.currentHitsCombo);

		ScoreHandler.ComputeScore(-500, false);		// a loss without combo is floored at zero
		Assert.Equal(0f, ScoreHandler.currentScore);
		Assert.Equal(10, ScoreHandler.currentHitsCombo);
	}

	[Fact]
	public void ASignInLoadsThePlayersSavedBacklog()
	{
		PlayerPrefs.SetInt("p2-highscore", 700);
		PlayerPrefs.SetInt("p2-kills", 9);

		// Keys are prefixed with the player identifier; p2 has no coins key, so its pending coins
		// are 0.
		SocialGaming.AuthenticationSucceededEvent("p2");

		Assert.Equal(SocialGaming.CONNECTED, SocialGaming.state);
		Assert.Equal(700, SocialGaming.scoreToPost);
		Assert.Equal(0, SocialGaming.coinsToPost);
		Assert.Equal(9, SocialGaming.killsToPost);
	}

	[Fact]
	public void AFailedPostKeepsTheLargerPendingValue()
	{
		SocialGaming.playerIdentifier = "p1";
		PlayerPrefs.SetInt("p1-highscore", 500);
		PlayerPrefs.SetInt("p1-coins", 20);
		SocialGaming.scoreToPost = 300;
		SocialGaming.coinsToPost = 40;
		SocialGaming.killsToPost = 0;

		// Stored 500 beats pending 300 and stays; pending coins 40 beat stored 20 and are saved;
		// kills stay 0.
		SocialGaming.ReportScoreFailed("offline");

		Assert.Equal(500, PlayerPrefs.GetInt("p1-highscore", 0));
		Assert.Equal(40, PlayerPrefs.GetInt("p1-coins", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("p1-kills", 0));
	}
}
