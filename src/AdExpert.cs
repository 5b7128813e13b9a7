/*
 * Decides at each game over whether to offer a revival for a reward video, queue an interstitial,
 * flag a periodic revival, or offer nothing. Update adds seconds of active play to a counter, and
 * each game over that reaches the decision adds one to a game counter. Both counters gate the
 * first ad and interstitials, and both are reset whenever an ad is shown or an interstitial is
 * queued. Ad availability comes from AdManager, the remove-ads purchase from IStore, and scores
 * from ScoreManager and Stat. Every decision path loads the home level except the expert revival
 * offer.
 */
using static Notification;
using UnityEngine;
using com.thecyravan.services.AdManager;

public class AdExpert : MonoBehaviour
{
	/// <summary>
	/// Holds the first AdExpert to wake; Awake leaves it unchanged when another instance wakes
	/// later.
	/// </summary>
	public static AdExpert instance;
	public static bool debug=false;

	#region CONST
	private string gameName = "Drumheads - ";
	private const string KEY_FIRST_AD = "keyFirstAd";
	/// <summary>
	/// Seconds of counted play needed before the very first ad; until then every game over goes
	/// straight to the menu.
	/// </summary>
	private const int MINIMUM_SECONDS_TO_SHOW_AD = 70;
	/// <summary>
	/// Expert revival needs the score to reach this fraction of the best score as well as
	/// MINIMUM_SCORE_FOR_EXPERT_REVIVAL: with a best of 100 the bar is 80, so a score of 75 gets no
	/// offer and a score of 85 does.
	/// </summary>
	private const float PERCENTAGE_FOR_EXPERT_REVIVAL = 0.8f;
	private const int MINIMUM_SCORE_FOR_EXPERT_REVIVAL = 70;
	/// <summary>
	/// IsAdTime allows an interstitial after at least MINIMUM_GAME_WAIT_FOR_AD game overs and this
	/// many seconds, or after MAXIMUM_TIME_WAIT_FOR_AD seconds whatever the game count.
	/// </summary>
	private const float MINIMUM_TIME_WAIT_FOR_AD = 30f;
	private const int MINIMUM_GAME_WAIT_FOR_AD = 3;
	private const float MAXIMUM_TIME_WAIT_FOR_AD = 60f;
	/// <summary>
	/// A periodic revival is flagged only when no expert revival or interstitial was chosen, a
	/// video is ready and the score reaches this.
	/// </summary>
	private const int MINIMUM_SCORE_FOR_PERIODIC_REVIVAL = 50;
	#endregion

	#region Flags
	/// <summary>
	/// ResetFlags clears the first three of these static flags but leaves alreadyInRevival set.
	/// </summary>
	public static bool IsPeriodicVideoRevivalPending;
	public static bool IsInterstitialAdPending;
	public static bool isVideoAdPending;
	public static bool alreadyInRevival;
	#endregion

	#region Local_Variables
	/// <summary>
	/// Seconds of counted play since the last reset; it grows only while CountSeconds sees gameplay
	/// outside the tutorial and not paused.
	/// </summary>
	private float LAST_AD_TIME_COUNTER = 0f;
	private int LAST_AD_GAME_COUNTER = 0;
	private FullScreenAdType LAST_AD_TYPE = FullScreenAdType.NONE;
	#endregion

	public void ResetCounter ()
	{
		if (debug) {
			Debug.Log (gameName + " Reset Counter");
		}
		LAST_AD_TIME_COUNTER = 0f;
		LAST_AD_GAME_COUNTER = 0;
	}
	#region UnityDefines
	void Awake ()
	{
		instance = (instance == null) ? this : instance;
	}

	void Update ()
	{
		CountSeconds ();
	}

	private void CountSeconds ()
	{
		// Pauses, tutorial time and time outside gameplay add nothing, so the thresholds measure
		// only active play.
		if (GlobalData.isInGamePlay && !Tutorial.isInTutorial && !GlobalData.isInPause) {
			LAST_AD_TIME_COUNTER += Time.deltaTime;
		}
	}
	#endregion
	#region Actions_On_Full_Ad_Clicked

	public void ResetFlags ()
	{
		IsPeriodicVideoRevivalPending = false;
		IsInterstitialAdPending = false;
		isVideoAdPending = false;
	}

	/// Called If Game Over Occur.
	public void ShowFullScreenAdIfAppropriate ()
	{
		// A pending great-score popup takes precedence: nothing is counted or shown, and the menu
		// loads at once.
		if (GreatScoreShare.isGreatScorePopUpPending) {
			ReturnToMenu ();
			return;
		}
		if (debug) {
			Debug.Log (gameName + "ShowFullScreenAdIfAppropriate");
		}
		// A game over while alreadyInRevival is set clears both revival flags and weighs no ad;
		// the game counter does not advance.
		if (alreadyInRevival) {
			if (debug) {
				Debug.Log (gameName + "alreadyInRevival...");
			}
			alreadyInRevival = false;
			IsPeriodicVideoRevivalPending = false;
			ReturnToMenu ();
			return;
		}
		// Flags from the previous game over are cleared before the new decision, and this game
		// over is counted.
		ResetFlags ();
		LAST_AD_GAME_COUNTER++;
		// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install the first ad waits
		// for 70 counted seconds: 45 seconds goes to the menu, while 72 seconds sets the key and
		// falls through.
		if (!IsFirstAdServed ()) {
			if (debug) {
				Debug.Log (gameName + "First Ad Not Served...");
				Debug.Log (gameName + "Last Ad : " + LAST_AD_TIME_COUNTER + ">=" + MINIMUM_SECONDS_TO_SHOW_AD + " ?:" + (LAST_AD_TIME_COUNTER >= MINIMUM_SECONDS_TO_SHOW_AD));
			}
			if (LAST_AD_TIME_COUNTER >= MINIMUM_SECONDS_TO_SHOW_AD) {
				if (debug) {
					Debug.Log (gameName + "More than 60 Seconds passed. We'll serve First Ad");
				}
				// Marks the first ad as served before any ad is shown; the IsFirstAdServed check
				// below then goes ahead in this same game over.
				PlayerPrefs.SetInt (KEY_FIRST_AD, 1);
			} else {
				ReturnToMenu ();
				return;
			}
		}
		// Remove-ads is checked after the first-ad gate, so that gate may already have set the key
		// before the menu loads.
		if (IsRemovedAd ()) {
			if (debug) {
				Debug.Log (gameName + "Removed Ad");
			}
			ReturnToMenu ();
			return;
		}

		if (IsFirstAdServed ()) {
			if (debug) {
				Debug.Log (gameName + "First AdServed");
			}
			// Only this branch returns without calling ReturnToMenu; it opens the revival popup
			// instead.
			if (IsToOfferExpertRevival () && IsVideoAvailable ()) {
				if (debug) {
					Debug.Log (gameName + "Time for Expert Revival & Video Available");
				}
				if (GreatScoreShare.isGreatScorePopUpPending) {
					ReturnToMenu ();
				} else {
					OfferExpertRevivalForVideo ();
				}
				return;
			}

			if (debug) {
				Debug.Log (gameName + "No Expert Revival. Try For A Interstitial Ad");
			}
			if (IsAdTime ()) {
				if (debug) {
					Debug.Log (gameName + "Interstitial Ad Time");
				}
				if (IsInterstitialAvailable ()) {
					if (debug) {
						Debug.Log (gameName + "Interstitial Available");
					}
					// The interstitial is only flagged here, not shown; SetInterstitialAd resets
					// both counters so the next wait starts from this game over.
					SetInterstitialAd ();
					ReturnToMenu ();
					return;
				} else {
					if (debug) {
						Debug.Log (gameName + "Interstitial Not Available");
					}
				}
			}
			if (debug) {
				Debug.Log (gameName + "Not Interstitial Time.");
			}
			// Reached when it is not yet ad time or no interstitial is ready; the periodic revival
			// is only flagged before the menu loads.
			if (IsVideoAvailable () && CurrentScore () >= MINIMUM_SCORE_FOR_PERIODIC_REVIVAL) {
				if (debug) {
					Debug.Log (gameName + "Vdo Av. and Score>=MIN_PERIO_REVI. OfferPeriodicRevivalForVideo");
				}
				OfferPeriodicRevivalForVideo ();
				ReturnToMenu ();
				return;
			}

			ReturnToMenu ();
			return;
		}
	}

	private bool IsFirstAdServed ()
	{
		return PlayerPrefs.GetInt (KEY_FIRST_AD) == 1;
	}

	private bool IsToOfferExpertRevival ()
	{
		if (debug) {
			Debug.Log (gameName + "Score:" + CurrentScore () + ">" + MINIMUM_SCORE_FOR_EXPERT_REVIVAL + " ?:" + (CurrentScore () >= MINIMUM_SCORE_FOR_EXPERT_REVIVAL) + " and Score:" + CurrentScore () + ">=" + BestScore () * PERCENTAGE_FOR_EXPERT_REVIVAL + " ?:" + (CurrentScore () >= BestScore () * PERCENTAGE_FOR_EXPERT_REVIVAL));

			Debug.Log (gameName + "OfferExpertRevival: " + (CurrentScore () > MINIMUM_SCORE_FOR_EXPERT_REVIVAL && CurrentScore () >= BestScore () * PERCENTAGE_FOR_EXPERT_REVIVAL));
			Debug.Log (gameName + "Video Available ? : " + IsVideoAvailable ());
		}

		// Both bars must hold: a score of 75 with a best of 90 (bar 72) passes, while a score of
		// 65 with a best of 60 fails the fixed minimum of 70; the int score is compared with a
		// float product.
		return CurrentScore () >= MINIMUM_SCORE_FOR_EXPERT_REVIVAL && CurrentScore () >= BestScore () * PERCENTAGE_FOR_EXPERT_REVIVAL;
	}

	private bool IsToOfferPeriodicRevival ()
	{
		return IsAdTime ();
	}

	private void OfferExpertRevivalForVideo ()
	{
		if (debug) {
			Debug.Log (gameName + "Showing PopUp for ExpertRevival-Video");
		}
		com.thecyravan.services.Analytics.AnalyticsService.Report ("Expert_Revival_Offered_By_Video");
		// Show PopUp To Start Vdo Ad
		ShowRevivalPopUp_Video ();
		LAST_AD_TYPE = FullScreenAdType.REVIVAL;
	}

	private void OfferPeriodicRevivalForVideo ()
	{
		if (debug) {
			Debug.Log (gameName + "Setting Button for PeriodicRevival-Video");
		}
		com.thecyravan.services.Analytics.AnalyticsService.Report ("Periodic_Revival_Offered_By_Video");
		IsPeriodicVideoRevivalPending = true;
		LAST_AD_TYPE = FullScreenAdType.REVIVAL;
	}

	private void SetInterstitialAd ()
	{
		if (debug) {
			Debug.Log (gameName + "Setting Flag For ShowInterstitialAd");
		}
		ResetCounter ();
		IsInterstitialAdPending = true;
		LAST_AD_TYPE = FullScreenAdType.INTERSTITIAL;
	}
	#endregion

	#region PopUp_Text

	public void ShowRevivalPopUp_Video ()
	{
		Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.resume)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.resume_game)), TYPE.REVIVAL);
	}

	#endregion

	/// Checking Ad Time.
	private bool IsAdTime ()
	{
		if (debug) {
			Debug.Log (gameName + "C1:Game_Counter: " + LAST_AD_GAME_COUNTER + ">=" + MINIMUM_GAME_WAIT_FOR_AD + " && Last Ad: " + LAST_AD_TIME_COUNTER + ">=" + MINIMUM_TIME_WAIT_FOR_AD + ":" + (LAST_AD_GAME_COUNTER >= MINIMUM_GAME_WAIT_FOR_AD && LAST_AD_TIME_COUNTER >= MINIMUM_TIME_WAIT_FOR_AD));
			Debug.Log (gameName + "C2:Ad_Counter: " + LAST_AD_TIME_COUNTER + ">=" + MAXIMUM_TIME_WAIT_FOR_AD + ":" + (LAST_AD_TIME_COUNTER >= MAXIMUM_TIME_WAIT_FOR_AD));
		}
		// 3 games and 35 seconds pass the first clause, 1 game and 61 seconds pass the second, and
		// 2 games and 45 seconds fail both.
		return (LAST_AD_GAME_COUNTER >= MINIMUM_GAME_WAIT_FOR_AD && LAST_AD_TIME_COUNTER >= MINIMUM_TIME_WAIT_FOR_AD) || LAST_AD_TIME_COUNTER >= MAXIMUM_TIME_WAIT_FOR_AD;
	}

	/// Checking If Video Ad is Availabel.
	public bool IsVideoAvailable ()
	{
		return AdManager.IsAvailableRewardVideo ();
	}

	/// Checking If Interstitial Ad is Availabel.
	public bool IsInterstitialAvailable ()
	{
		return AdManager.IsAvailableInterstitial ();
	}

	private bool IsRemovedAd ()
	{
		// The same product id is checked in CheckToRemoveAd and WillOfferExpertRevival.
		return IStore.IsPurchased (".removead");
	}

	private int CurrentScore ()
	{
		return ScoreManager.score;
	}

	private int BestScore ()
	{
		// int.Parse throws if the best-score string is not a plain integer.
		return int.Parse (Stat.GetBestScore ());
	}

	private void ReturnToMenu ()
	{
		if (debug) {
			Debug.Log (gameName + "Returning to Menu.");
		}
		Navigation.Instance.LoadLevel (Navigation.LEVEL.HOME);

	}

	#region Actions
	/// <summary>
	/// Static, so it needs no instance; when the purchase exists it hides the banner and tells
	/// AdManager to remove ads, and otherwise it does nothing.
	/// </summary>
	public static void CheckToRemoveAd ()
	{
		if (IStore.IsPurchased (".removead")) {
			AdManager.HideBannerAd();
			AdManager.RemoveAd(true);
		}
	}

	public void ShowVideoAd (VideoType type)
	{
		if (debug) {
			Debug.Log (gameName + "Showing Vdo, type : " + type);
		}
		// Showing an ad restarts both waits and clears every pending flag, including the one that
		// asked for this ad.
		ResetCounter ();
		ResetFlags ();
		AdManager.Show (AdType.RewardVideo, type);
	}

	public void ShowInterstitialAd ()
	{
		if (debug) {
			Debug.Log (gameName + "Showing Interstitial");
		}
		ResetCounter ();
		ResetFlags ();
		AdManager.Show (AdType.Interstitial);
	}

	public bool WillOfferExpertRevival ()
	{
		// Uses the same score bars as the game-over expert branch plus the remove-ads and first-ad
		// checks, but has no time or game wait and no great-score check.
		return CurrentScore () >= MINIMUM_SCORE_FOR_EXPERT_REVIVAL && CurrentScore () >= BestScore () * PERCENTAGE_FOR_EXPERT_REVIVAL && IsVideoAvailable () && !IStore.IsPurchased (".removead") && IsFirstAdServed () ? true : false;
	}

	public void ConvertExpertRevivalToPeriodic ()
	{
		// Reports a periodic offer and sets IsPeriodicVideoRevivalPending, without loading the
		// menu.
		OfferPeriodicRevivalForVideo ();
	}
	#endregion
}
