/*
 * Reports "scene_" plus the trimmed scene name 0.1 seconds after start and after each scene load.
 */
using UnityEngine;

public class SceneReporter : MonoBehaviour {

	void Start () {
		Invoke ("Report", 0.1f);
	}
	
	void OnLevelWasLoaded () {
		Invoke ("Report", 0.1f);
	}
	
	void Report () {
		string str = Application.loadedLevelName;
		str = "scene_" + str.Trim (' ');
		com.thecyravan.services.Analytics.AnalyticsService.Report (str);
	}
}
