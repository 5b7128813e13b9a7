/*
 * Shows a best-score celebration on the start page. Start first hides the badge, the text and the
 * particles. Because the static isToIgnore starts true, the first Start in a run skips the check.
 * A celebration needs a nonzero last score equal to the best. The first such time ever only
 * records KEY_SKIP_FIRST_BEST; after that, each best value is celebrated once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoresStartPage : MonoBehaviour {

    public ParticleSystem[] bestScoreParticles;
    public GameObject bestScoreBadgeGO;
	public Image bestScoreBadgeImage;
	public RectTransform bestScoreBadgeRect;
	public GameObject bestScoreText;
	Vector3 zoomedScale = new Vector3 (8, 8, 1);
	Vector3 normalScale = new Vector3 (0.5f, 0.5f, 1f);
	const string KEY_SKIP_FIRST_BEST = "KeySkipeFirstBest";
	
	void Start () {
		DisableAll ();
		if (isToIgnore) {
			isToIgnore = false;
			return;
		}
		CheckToShowBestScoreCelebration ();
	}

	/// <summary>
 	/// Basically controls whether first time best score ribbon has to be shown or not.
 	/// So that other condition of a double hit bug gets removed.
 	/// </summary>
 	public static bool isToIgnore = true;

	void DisableAll () {
		bestScoreBadgeGO.SetActive (false);
		bestScoreText.SetActive (false);
		for (int i = 0; i < bestScoreParticles.Length; i++) {
			bestScoreParticles [i].Stop ();
		}
	}
	
	void CheckToShowBestScoreCelebration () {
		if (ScoreManager.GetLastScore () != 0) {
			if (ScoreManager.GetLastScore () == int.Parse (Stat.GetBestScore ())) {
				if (PlayerPrefs.HasKey (KEY_SKIP_FIRST_BEST)) {
					// Each best is remembered by a key equal to its value; a best of 42 stores
					// "42", so reopening with the same 42 does not replay.
					if (!PlayerPrefs.HasKey(ScoreManager.GetLastScore().ToString())) {
						PlayerPrefs.SetInt (ScoreManager.GetLastScore().ToString(), 1);
						ZoomOut ();
						// Stopping before Play restarts particles already running.
						for (int i = 0; i < bestScoreParticles.Length; i++) {
							bestScoreParticles [i].Stop ();
							bestScoreParticles [i].Play ();
						}
					}
				} else {
					PlayerPrefs.SetInt (KEY_SKIP_FIRST_BEST, 1);
				}
			}
		}
	}

	void ZoomOut () {
		bestScoreBadgeRect.localScale = zoomedScale;
		bestScoreBadgeGO.SetActive (true);
		StartCoroutine (ZoomingOut ());
	}

	/// <summary>
	/// The badge shrinks from 8x to 0.5x over 0.2 seconds; the text appears only after the snap to
	/// normal size.
	/// </summary>
	IEnumerator ZoomingOut () {
		float time = 0.2f;
		float t = 0;
		while (t <= time) {
			float percentage = t / time;
			bestScoreBadgeRect.localScale = Vector3.Lerp (zoomedScale, normalScale, percentage);
			yield return null;
			t += Time.deltaTime;
		}
		bestScoreBadgeRect.localScale = normalScale;
		bestScoreText.SetActive (true);
	}
}
