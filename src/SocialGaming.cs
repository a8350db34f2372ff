/*
 * Keeps one process-wide leaderboard connection in static fields and holds three pending totals
 * (high score, coins, kills) so they can be posted once a player signs in. InitGameSession picks
 * the platform; for Play Games it hooks the GPGManager sign-in and score events and then starts a
 * silent sign-in. AuthenticationSucceededEvent stores the user id, and PlayerAuthenticated reads
 * any totals saved in PlayerPrefs under that id and posts the nonzero ones. ReportScoreFailed
 * writes pending totals back to PlayerPrefs when they beat the saved ones, and ReportScoreFinished
 * zeroes them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class SocialGaming : MonoBehaviour
{
	static public int ACHIEVEMENTS_COUNT = 0;
	/// <summary>
	/// The state and platform values overlap (DISABLED and NONE are both -1, DISCONNECTED and LOCAL
	/// are both 0), so compare state only with the state constants.
	/// </summary>
	static public int DISABLED = -1;
	static public int CONNECTING = 1;
	static public int CONNECTED = 2;
	static public int DISCONNECTED = 0;
	static public int NONE = -1;
	static public int GAME_CENTER = 1;
	static public int PLAY_GAMES = 2;
	static public int HEY_ZAP = 3;
	static public int LOCAL = 0;
	static public int platform = NONE;
	/// <summary>
	/// State starts at DISCONNECTED rather than DISABLED, so the DISABLED guards below let calls
	/// through even before InitGameSession runs.
	/// </summary>
	static public int state = DISCONNECTED;
	/// <summary>
	/// Prefixes every PlayerPrefs key: for a user id "abc" the high score is saved as
	/// "abc-highscore".
	/// </summary>
	static public string playerIdentifier = string.Empty;
	/// <summary>
	/// These are internal names; PostScore maps each one to the platform's own leaderboard id.
	/// </summary>
	static public string HIGHSCORES_LB_ID = "highscores";
	static public string RICHEST_LB_ID = "richest_ninjas";
	static public string KILLERS_LB_ID = "top_killers";
	static public int scoreToPost;
	static public int coinsToPost;
	static public int killsToPost;

	static public void UnloadUnusedGameAssets()
	{
		// Keeps the GameCenterManager object only when Game Center is the platform and not
		// disabled.
		if ( (platform != GAME_CENTER) || (state == DISABLED) )
		{
			GameObject leaderboardManager = GameObject.Find("GameCenterManager");
			if (leaderboardManager != null)
				UnityEngine.Object.Destroy(leaderboardManager);
		}
	}

	static public void InitGameSession(int ptf)
	{
		playerIdentifier = string.Empty;
		
		// The Game Center branch leaves platform and state unchanged.
		if ( ptf == GAME_CENTER )
		{
		}
		else if ( ptf == PLAY_GAMES )
		{
			platform = ptf;
			state = DISCONNECTED;
			
			// Register the authentication events. Doing this every time ensures the events are hooked before a connection is established.
			GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
			GPGManager.userSignedOutEvent += UserSignedOutEvent;
			GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
			
			// Register the ReportScore events.
			GPGManager.submitScoreSucceededEvent += SubmitScoreSucceededEvent;
			GPGManager.submitScoreFailedEvent += SubmitScoreFailedEvent;

			// Authenticate the user with no UI interaction in hopes of getting a silent sign in
			AuthenticatePlayer();
		}
		else if ( ptf == HEY_ZAP )
		{
			platform = ptf;
			state = DISCONNECTED;
			// AuthenticatePlayer has no HeyZap work, so state stays DISCONNECTED.
			AuthenticatePlayer();
		}
		else
		{
			// Any unknown platform disables the class, and every method with a DISABLED guard then
			// returns at once.
			platform = NONE;
			state = DISABLED;
		}
	}

	static public void PlayerAuthenticated()
	{
		state = CONNECTED;
		// Reads totals kept by ReportScoreFailed for this player, or 0 when nothing was saved.
		scoreToPost = PlayerPrefs.GetInt(playerIdentifier + "-highscore", 0);
		coinsToPost = PlayerPrefs.GetInt(playerIdentifier + "-coins", 0);
		killsToPost = PlayerPrefs.GetInt(playerIdentifier + "-kills", 0);
		if ( scoreToPost > 0 )
			PostScore(scoreToPost, HIGHSCORES_LB_ID);
		if ( coinsToPost > 0 )
			PostScore(coinsToPost, RICHEST_LB_ID);
		if ( killsToPost > 0 )
			PostScore(killsToPost, KILLERS_LB_ID);
	}
	
	static public void PlayerLoggedOut()
	{
		playerIdentifier = string.Empty;
		state = DISCONNECTED;
	}

	static public void PlayerFailedToAuthenticate(string error)
	{
		state = DISCONNECTED;
	}

	static public void ReportScoreFinished(string leaderBoardId)
	{
		// On success, both the pending value and the saved copy are cleared, so the total is not
		// posted again at the next sign-in.
		if ( leaderBoardId == HIGHSCORES_LB_ID )
		{
			scoreToPost = 0;
			PlayerPrefs.SetInt(playerIdentifier + "-highscore", 0);
		}
		else if ( leaderBoardId == RICHEST_LB_ID )
		{
			coinsToPost = 0;
			PlayerPrefs.SetInt(playerIdentifier + "-coins", 0);
		}
		else if ( leaderBoardId == KILLERS_LB_ID )
		{
			killsToPost = 0;
			PlayerPrefs.SetInt(playerIdentifier + "-kills", 0);
		}
	}
	
	static public void ReportScoreFailed(string error)
	{
		// Keeps the larger of pending and saved: pending 500 over saved 300 saves 500, while
		// pending 200 leaves 300. The pending fields are not reset here.
		if ( scoreToPost > 0 )
		{
			int highScore = PlayerPrefs.GetInt(playerIdentifier + "-highscore", 0);
			if ( scoreToPost > highScore )
				PlayerPrefs.SetInt(playerIdentifier + "-highscore", scoreToPost);
		}
		if ( coinsToPost > 0 )
		{
			int richest = PlayerPrefs.GetInt(playerIdentifier + "-coins", 0);
			if ( coinsToPost > richest )
				PlayerPrefs.SetInt(playerIdentifier + "-coins", coinsToPost);
		}
		if ( killsToPost > 0 )
		{
			int killer = PlayerPrefs.GetInt(playerIdentifier + "-kills", 0);
			if ( killsToPost > killer )
				PlayerPrefs.SetInt(playerIdentifier + "-kills", killsToPost);
		}
	}
	
	static public void AuthenticationSucceededEvent(string user_id)
	{
		state = CONNECTED;
		// The id must be set before PlayerAuthenticated, because its PlayerPrefs keys are built
		// from it.
		playerIdentifier = user_id;
		PlayerAuthenticated();
	}
	
	static public void UserSignedOutEvent()
	{
		playerIdentifier = string.Empty;
		state = DISCONNECTED;
	}
	
	static public void AuthenticationFailedEvent(string error)
	{
		state = DISCONNECTED;
	}
	
	/// <summary>
	/// The submit handlers do nothing, so ReportScoreFinished and ReportScoreFailed are not called
	/// from them.
	/// </summary>
	static public void SubmitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> dict)
	{
	}
	
	static public void SubmitScoreFailedEvent(string leaderboardId, string error)
	{
	}
	
	static public void AuthenticatePlayer()
	{
		if ( state == DISABLED )
			return;
		
		if ( platform == GAME_CENTER )
		{
		}
		else if ( platform == PLAY_GAMES )
		{
			// Init runs only when not signed in. CONNECTING stays until
			// AuthenticationSucceededEvent sets CONNECTED.
			if ( !PlayGameServices.isSignedIn() )
			{
				PlayGameServices.init("YOUR_PLAY_GAMES_CLIENT_ID", false, false, true);
				PlayGameServices.setToastSettings(GPGToastPlacement.GPGToastPlacementTop);
				if (state != CONNECTED)
					state = CONNECTING;
			}
		}
		else if ( platform == HEY_ZAP )
		{
		}
	}
	
	static public void ShowLeaderboards()
	{
		if ( state == DISABLED )
			return;
		
		if ( platform == GAME_CENTER )
		{
		}
		else if ( platform == PLAY_GAMES )
		{
			if ( PlayGameServices.isSignedIn() )
			{
				PlayGameServices.showLeaderboards();
			}
			else
			{
				PlayGameServices.authenticate();
				if ( state != CONNECTED )
					state = CONNECTING;
				// Signed-in status is checked again so the board opens at once if sign-in finished
				// during authenticate; otherwise the player must ask again.
				if ( PlayGameServices.isSignedIn() )
				{
					PlayGameServices.showLeaderboards();
				}
			}
		}
		else if ( platform == HEY_ZAP )
		{
		}
	}
	
	static public bool IsPlayerAuthenticated()
	{
		if ( state == DISABLED )
		{
			return false;
		}
		
		if ( platform == GAME_CENTER )
		{
			return false;
		}
		
		if ( platform == PLAY_GAMES )
		{
			// Reads the SDK directly rather than the state field, so the result can differ from
			// state.
			return PlayGameServices.isSignedIn();
		}
		
		return false;
	}

	static public void ClearSocialGamingData()
	{
		if ( state == DISABLED )
			return;
		
		if ( platform == GAME_CENTER )
		{
			// Only the Game Center branch clears pending totals, and only in memory; PlayerPrefs
			// values stay.
			scoreToPost = 0;
			coinsToPost = 0;
			killsToPost = 0;
		}
		else if ( platform == PLAY_GAMES )
		{
		}
		else if ( platform == HEY_ZAP )
		{
		}
	}

	static public void PostScore(int score, string leaderboardID)
	{
		if ( state == DISABLED )
			return;
		
		if ( platform == GAME_CENTER )
		{
		}
		else if ( platform == PLAY_GAMES )
		{
			// When not signed in, or the id is unknown, the score is dropped rather than queued.
			if ( PlayGameServices.isSignedIn() )
			{
				if ( leaderboardID == HIGHSCORES_LB_ID )
					PlayGameServices.submitScore("YOUR_HIGHSCORES_LEADERBOARD_ID", score);
				else if ( leaderboardID == RICHEST_LB_ID )
					PlayGameServices.submitScore("YOUR_RICHEST_LEADERBOARD_ID", score);
				else if ( leaderboardID == KILLERS_LB_ID)
					PlayGameServices.submitScore("YOUR_KILLERS_LEADERBOARD_ID", score);
			}
		}
		else if ( platform == HEY_ZAP )
		{
		}
	}
	
	static public bool CheckConnectionToGooglePlus()
	{
		if ( state == DISABLED )
			return false;
		
		// Asks the Play Games SDK whatever the platform, and on sign-out brings the local id and
		// state into line through UserSignedOutEvent.
		if ( !PlayGameServices.isSignedIn() )
		{
			UserSignedOutEvent();
			
			return false;
		}
		
		return true;
	}
}
