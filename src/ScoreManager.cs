/*
 * Keeps the current score in a static field, shows it on the gameplay text and stores the best
 * score in PlayerPrefs under CONSTANT.KEY_HS. Outside the tutorial, each IncreaseScore adds one,
 * fires OnScoreIncreased and saves the high score at once. The last score is stored separately for
 * the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager Instance;

	public Text UIGamePlayScore;
	public Text UiGameOverTxt;
	public Text UIGameOverScore;
	public Text UiGameOverHighTxt;
	public Text UIGameOverHighScore;

	public static int score = 0;
	public static int lastScore = 0;

	/// <summary>
	/// Starts as an empty delegate, so it can be invoked without a null check.
	/// </summary>
	public static System.Action OnScoreIncreased = delegate { };

	public static int highScore {
		get {
			return PlayerPrefs.GetInt (CONSTANT.KEY_HS);
		}
	}

	private void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
		if (UIGamePlayScore != null) {
			UIGamePlayScore.text = score.ToString ();
		}
	}
		
	public void IncreaseScore ()
	{
		if (Tutorial.isInTutorial) {
			return;
		}
		score++;
		// Restores the score text to scale 1 on every point.
		UIGamePlayScore.gameObject.transform.localScale = PV.V_1_1_1;
		UIGamePlayScore.text = score.ToString ();

		OnScoreIncreased ();

		SaveHighScore ();
	}

	public void SaveHighScore ()
	{
		// PlayerPrefs returns 0 when the key is absent, so the first positive score becomes the
		// high score.
		int realHighScore = PlayerPrefs.GetInt (CONSTANT.KEY_HS);
		if (score > realHighScore) {
			PlayerPrefs.SetInt (CONSTANT.KEY_HS, score);
			realHighScore = score;
		}

		if (UIGameOverHighScore != null) {
			UIGameOverHighScore.text = realHighScore.ToString ();
		}
	}

	public void SetScoreToGameOverUI ()
	{
		UIGameOverScore.text = GetLastScore ().ToString ();
	}

	public static void SaveLastScore()
	{
		PlayerPrefs.SetInt ("lastScore", score);
	}

	public static int GetLastScore()
	{
		return PlayerPrefs.GetInt ("lastScore");
	}

	public static void GiveCurrency()
	{
		IStore.Give("vc",1);
	}
}
