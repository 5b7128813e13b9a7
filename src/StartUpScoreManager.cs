/*
 * At startup, saves and shows the finished round's score, then resets play flags and handles ads
 * and rating prompts.
 */
using UnityEngine;

public class StartUpScoreManager : MonoBehaviour {
	public bool reset;
	void Start () {
		SetScore ();
	}
	
	void SetScore () {
		
		ScoreManager.Instance.SaveHighScore();
		ScoreManager.Instance.SetScoreToGameOverUI ();
		// Zeroed only after the two calls above have run.
		ScoreManager.score = 0;
		GlobalData.isInGameOver = false;
		GlobalData.isInGamePlay = false;
		Tutorial.isInTutorial = false;
		RateApp.CheckForReviewApp ();
		AdExpert.CheckToRemoveAd ();
		PurchaseManager.Instance.CheckToHideRemoveAd ();
		if (AdExpert.IsInterstitialAdPending) {
			AdExpert.instance.ShowInterstitialAd ();
		}
	}
}
