/*
 * Unlocks score-milestone achievements while the component is enabled. It listens to
 * ScoreManager.OnScoreIncreased, checks the new score against the milestones, and reports full
 * progress through Unity's Social API.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AchievementService : MonoBehaviour {
	public static AchievementService instance;
	
	/*NOTES: Achievement ids*/
	const string ACHIEVEMENT_ID_FOR_SCORE_5 = "ACHIEVEMENT_ID_SCORE_5";
	const string ACHIEVEMENT_ID_FOR_SCORE_10 = "ACHIEVEMENT_ID_SCORE_10";
	const string ACHIEVEMENT_ID_FOR_SCORE_25 = "ACHIEVEMENT_ID_SCORE_25";
	const string ACHIEVEMENT_ID_FOR_SCORE_50 = "ACHIEVEMENT_ID_SCORE_50";
	const string ACHIEVEMENT_ID_FOR_SCORE_100 = "ACHIEVEMENT_ID_SCORE_100";
	const string ACHIEVEMENT_ID_FOR_SCORE_200 = "ACHIEVEMENT_ID_SCORE_200";
	const string ACHIEVEMENT_ID_FOR_SCORE_500 = "ACHIEVEMENT_ID_SCORE_500";
	
	[DllImport ("__Internal")]
	private static extern void _UnlockAchievement (string achievementID, float progress);
	
	/// <summary>
	/// The first Awake sets the static reference; later copies leave it unchanged and are not
	/// destroyed.
	/// </summary>
	void Awake () {
		instance = instance == null ? this : instance;
	}
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled or destroyed component is
    /// not called on score changes.
    /// </summary>
    void OnEnable () {
		ScoreManager.OnScoreIncreased += CheckToUnlockAchievement;
	}

	void OnDisable () {
		ScoreManager.OnScoreIncreased -= CheckToUnlockAchievement;
	}
    
    /// <summary>
    /// Matching is by exact equality, so only a score that lands exactly on 5, 10, 25, 50, 100, 200
    /// or 500 reports anything; a jump from 24 to 26 reports nothing.
    /// </summary>
    void CheckToUnlockAchievement () {
        /*NOTES: Achievements*/
        
        if (ScoreManager.score == 5) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_5);
        } else if (ScoreManager.score == 10) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_10);
        } else if (ScoreManager.score == 25) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_25);
        } else if (ScoreManager.score == 50) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_50);
        } else if (ScoreManager.score == 100) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_100);
        } else if (ScoreManager.score == 200) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_200);
        } else if (ScoreManager.score == 500) {
            UnlockAchievement(ACHIEVEMENT_ID_FOR_SCORE_500);
        }
    }

	/// <summary>
	/// Progress defaults to 100, a full unlock. Nothing is reported while the local user is not
	/// authenticated, and the result callback ignores success.
	/// </summary>
	public static void UnlockAchievement(string achievementID, float progress = 100) {
		if (Social.localUser.authenticated) {
			Social.ReportProgress(achievementID, progress, success => {

			});
		}
	}
	
	private static void UnlockAchievementIOS (string achievementID, float progress) {
		_UnlockAchievement (achievementID, progress);
	}
}
