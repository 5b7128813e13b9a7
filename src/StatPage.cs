/*
 * Fills five statistic texts once on Start; they do not update until the scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatPage : MonoBehaviour {
    public Text UIBestScore, UIGamePlayed, UITotalScore, UIAvg, UITimeSpent;
    
    void Start () {
		UIBestScore.text = Stat.GetBestScore ();
		UIGamePlayed.text = Stat.GetTotalGamePlayed ();
		UITotalScore.text = Stat.GetTotalScore ();
		UIAvg.text = Stat.GetAVG ();
		UITimeSpent.text = Stat.GetTimeSpent ();
    }
}
