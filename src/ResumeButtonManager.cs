/*
 * Shows the resume button only while a periodic video revival is pending and reports the offer;
 * Resume reports it and revives.
 */
using UnityEngine;

public class ResumeButtonManager : MonoBehaviour {

	public GameObject resume;
	void Start () {
		if (AdExpert.IsPeriodicVideoRevivalPending) {
			com.thecyravan.services.Analytics.AnalyticsService.Report ("Periodic_Revival_Offered_By_Video");
			resume.SetActive (true);
		} else {
			resume.SetActive (false);
		}
	}
	
	public void Resume () {
		com.thecyravan.services.Analytics.AnalyticsService.Report ("Periodic_Revival_Took_By_Video");
		Manage.Instance.RevivalByVideo ();
	}
}
