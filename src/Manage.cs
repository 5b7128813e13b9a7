using UnityEngine;

/// <summary>
/// The game scene's controller: starts the run, pauses and resumes it, ends it, and continues it
/// after a revival video.
/// </summary>
public class Manage : MonoBehaviour
{
	public static Manage Instance;
	static int revivedAtScore;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	void Start ()
	{
		GlobalData.isInGamePlay = true;
		GlobalData.isInGameOver = false;
		GlobalData.isInPause = false;
		SoundManager.Instance.StartBgSound ();
	}

	public void DoPause ()
	{
		GlobalData.isInPause = true;
		Time.timeScale = 0;
		Notification.Notify.OpenPopUp (Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.resume)), Localize.Instance.GetTextValue (Localize.GetMemberName (() => Messages.resume_game)), Notification.TYPE.PAUSE);
	}

	public void DoResume ()
	{
		Time.timeScale = 1;
		GlobalData.isInPause = false;
	}

	/// <summary>
	/// Called by ScreenManager after the shake: records the run, then AdExpert goes home or offers
	/// a revival.
	/// </summary>
	public void DoGameOver ()
	{
		GlobalData.isInGameOver = true;
		// A revived run is one game: its final end adds only the points and the time since the
		// revival, whose scene started at revivedAtScore.
		if (!Tutorial.isInTutorial) {
			Stat.RecordGame (ScoreManager.score - (AdExpert.alreadyInRevival ? revivedAtScore : 0), Time.timeSinceLevelLoad, !AdExpert.alreadyInRevival);
		}
		ScoreManager.SaveLastScore ();
		AdExpert.instance.ShowFullScreenAdIfAppropriate ();
	}

	/// <summary>
	/// Shows the revival video and goes on with the run's score in a fresh game scene.
	/// </summary>
	public void RevivalByVideo ()
	{
		AdExpert.alreadyInRevival = true;
		AdExpert.instance.ShowVideoAd (VideoType.REVIVAL_OFFER);
		ScoreManager.score = revivedAtScore = ScoreManager.GetLastScore ();
		Navigation.Instance.LoadLevel (Navigation.LEVEL.GAMEPLAY);
	}
}
