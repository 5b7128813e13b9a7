using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The full-screen featured house ad at home. Show picks one with HouseAd.GetRandomFeaturedAd, from
/// the loaded ads once HouseAd is ready, else from the preloaded ones; the back key closes it.
/// </summary>
public class FeaturedAdUi : MonoBehaviour
{
	public static bool isOpen;
	private static FeaturedAdUi instance;
	private static int lastShownGameplay = -1;

	public RawImage image;

	void Awake ()
	{
		instance = this;
		image.gameObject.SetActive (false);
	}

	void OnDisable ()
	{
		isOpen = false;
	}

	/// <summary>
	/// With skipSameGameplay, nothing is shown twice for the same count of games played.
	/// </summary>
	public static void Show (int currentGameplayed, bool skipSameGameplay, float loadDelay)
	{
		if (instance == null || (skipSameGameplay && currentGameplayed == lastShownGameplay)) {
			return;
		}
		lastShownGameplay = currentGameplayed;
		instance.StartCoroutine (instance.Showing (loadDelay));
	}

	IEnumerator Showing (float loadDelay)
	{
		yield return new WaitForSeconds (loadDelay);
		HouseAdInfo featuredAd;
		if (HouseAd.GetRandomFeaturedAd (HouseAd.isReady ? HouseAd.allPerfectFeaturedAd : HouseAd.allPerfectPreloadedFeaturedAd, out featuredAd)) {
			image.texture = featuredAd.featuredAdInfo.texture;
			image.gameObject.SetActive (true);
			isOpen = true;
		}
	}

	public static void Close ()
	{
		isOpen = false;
		if (instance != null) {
			instance.image.gameObject.SetActive (false);
		}
	}
}
