using System.Globalization;
using UnityEngine;

/// <summary>
/// The statistics as display text. The best score is ScoreManager's; games played, total score and
/// time spent are kept in PlayerPrefs and grow at the end of each run that is not a tutorial.
/// </summary>
public class Stat
{
	private const string KEY_GAMES_PLAYED = "stat_games_played";
	private const string KEY_TOTAL_SCORE = "stat_total_score";
	private const string KEY_TIME_SPENT = "stat_time_spent";
	private const string KEY_TUTORIAL_OFFERED = "stat_tutorial_offered";

	/// <summary>
	/// Adds a run's points and time, and counts a game unless it goes on with a revived run.
	/// </summary>
	public static void RecordGame (int score, float seconds, bool isNewGame = true)
	{
		PlayerPrefs.SetInt (KEY_GAMES_PLAYED, PlayerPrefs.GetInt (KEY_GAMES_PLAYED) + (isNewGame ? 1 : 0));
		PlayerPrefs.SetInt (KEY_TOTAL_SCORE, PlayerPrefs.GetInt (KEY_TOTAL_SCORE) + score);
		PlayerPrefs.SetFloat (KEY_TIME_SPENT, PlayerPrefs.GetFloat (KEY_TIME_SPENT) + seconds);
	}

	public static string GetBestScore ()
	{
		return ScoreManager.highScore.ToString ();
	}

	public static string GetTotalGamePlayed ()
	{
		return PlayerPrefs.GetInt (KEY_GAMES_PLAYED).ToString ();
	}

	public static string GetTotalScore ()
	{
		return PlayerPrefs.GetInt (KEY_TOTAL_SCORE).ToString ();
	}

	/// <summary>
	/// Total score over games played, to one decimal; "0" before the first game.
	/// </summary>
	public static string GetAVG ()
	{
		int games = PlayerPrefs.GetInt (KEY_GAMES_PLAYED);
		if (games == 0) {
			return "0";
		}
		return ((float)PlayerPrefs.GetInt (KEY_TOTAL_SCORE) / games).ToString ("0.#", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Hours, minutes and seconds, e.g. "1:02:05".
	/// </summary>
	public static string GetTimeSpent ()
	{
		int seconds = (int)PlayerPrefs.GetFloat (KEY_TIME_SPENT);
		return string.Format ("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>
	/// True once: the first call offers the tutorial, every later one answers false.
	/// </summary>
	public static bool IsFirstTime ()
	{
		if (PlayerPrefs.GetInt (KEY_TUTORIAL_OFFERED) == 1) {
			return false;
		}
		PlayerPrefs.SetInt (KEY_TUTORIAL_OFFERED, 1);
		return true;
	}
}
