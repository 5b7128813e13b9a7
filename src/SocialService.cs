/*
 * Connects the game to Google Play Games: Start activates the platform and signs in when the user
 * is not authenticated, saving the result as a PlayerPrefs flag and reporting the best score on
 * success. The achievements and leaderboard screens open directly when authenticated; otherwise
 * they first try to sign in and show a network error popup if that fails.
 */
using GooglePlayGames;
using UnityEngine;
using com.thecyravan.library.localize;
using static Notification;

public class SocialService : MonoBehaviour
{
	public const string PLAYER_SIGNED_IN = "PlayerLoggedIn";
	public const string LeaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
	public static SocialService instance;
	
	void Awake()
	{
		// The first instance is kept; later copies leave the static reference unchanged.
		instance = instance == null ? this : instance;
	}
	
	void Start()
	{
		ActivatePlatform();
		CheckSignIn();
	}
	
	void ActivatePlatform ()
	{
		PlayGamesPlatform.Activate();
	}

	void CheckSignIn()
	{
		// The stored flag does not sign this session in, so sign-in is attempted on every start
		// until the user is authenticated.
		if(!IsAlreadySignedIn() || !Social.localUser.authenticated)
		{
			SignIn();
		}
	}
	
	bool IsAlreadySignedIn()
	{
		int signed = PlayerPrefs.GetInt(PLAYER_SIGNED_IN);
		
		if(signed == 1)
		{
			return true;
		}
		
		return false;
	}
	
	void SignIn(System.Action<bool> Callback = null)
	{
		// When already authenticated nothing runs, including the callback; callers here check
		// authentication themselves before getting this far.
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool success) => 
		    {
				if(success)
				{
					SaveLogInStatus(true);
					ReportGameHighScore();
					if(Callback != null)
					{
						Callback(true);
					}
				}
				else
				{
					SaveLogInStatus(false);
					if(Callback != null)
					{
						Callback(false);
					}
				}
			});
		}
	}
	
	void SaveLogInStatus(bool success)
	{
		if(success)
		{
			PlayerPrefs.SetInt(PLAYER_SIGNED_IN, 1);
		}
		else
		{
			PlayerPrefs.SetInt(PLAYER_SIGNED_IN, 0);
		}
	}
	
	void ReportGameHighScore()
	{
		// The best score arrives as text; int.Parse throws if it is not a plain integer.
		int HighScore = int.Parse(Stat.GetBestScore());
		
		ReportScore(HighScore, LeaderboardID);
	}
	
	public void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
	}
	
	void ReportScore(int score, string leaderboardID) 
	{
        // The report result is ignored, so a failed report is not retried.
        Social.ReportScore(score, leaderboardID, success => { });
    }
	
	public void ShowAchievementsUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			TryForSignIn(delegate {
				Social.ShowAchievementsUI();
			});
		}
	}
	
	public void ShowLeaderboardUI()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			TryForSignIn(delegate {
				Social.ShowLeaderboardUI();
			});
		}
	}
	
	void TryForSignIn(System.Action Callback)
	{
		// On failure the requested screen is not opened and an error popup is shown instead.
		SignIn((bool success) =>
		{
			if(success)
			{
				Callback();
			}
			else
			{
				Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), 
												Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_connection_to_the_network)), 
												TYPE.ERROR);
			}
		});
	}
}
