/*
 * Decides when to ask the player for a store rating: once the review flag in PlayerPrefs is unset
 * and at least 30 games have been played. ShowReview and Rate both set the flag, so after either
 * the prompt does not appear again.
 */
using TheNextFlow.UnityPlugins;
using UnityEngine;
using com.thecyravan.library.localize;
using com.thecyravan.services.Analytics;
using static Notification;
using Akk.NextMon;

public class RateApp : MonoBehaviour
{
	public const string REVIEW_KEY = "reviewKey";
	
	public static bool isNeedToShow;
	
	public static void CheckForReviewApp ()
	{
			// GetInt returns 0 when the key has never been set, so a new install counts as not
			// asked yet.
			if(PlayerPrefs.GetInt(REVIEW_KEY) == 0)
			{
				int totalPlayedGame = int.Parse(Stat.GetTotalGamePlayed());
				
				if(totalPlayedGame >= 30)
				{
					// This flag is set but never cleared within this class.
					isNeedToShow = true;
					
					ShowReview();
				}
			}
	}
	
	public static bool IsReviewTime()
	{
		if(PlayerPrefs.GetInt(REVIEW_KEY) == 0)
		{
			int totalPlayedGame = int.Parse(Stat.GetTotalGamePlayed());
			
			if(totalPlayedGame >= 30)
			{
				return true;
			}
		}
		return false;
	}

	public static void ShowReview()
	{
		AnalyticsService.Report("Rate_Offered");
		
		// The flag is saved before the popup opens, so dismissing the popup still stops it from
		// returning.
		PlayerPrefs.SetInt(REVIEW_KEY, 1);
		
		Notification.Notify.OpenPopUp(
										Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.rate)), 
										Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.enjoying_the_game)), 
										TYPE.RATE);
	}
	
	public static void Rate()
	{
		AnalyticsService.Report("Rated");
		
		PlayerPrefs.SetInt(REVIEW_KEY, 1);
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.thecyravan.drumheads");
	}
}
