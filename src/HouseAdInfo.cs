using UnityEngine;

/// <summary>
/// One house ad as HouseAd loads it: its image, where the image came from, the game's store
/// addresses and its featured image.
/// </summary>
public class HouseAdInfo
{
	public Texture2D texture;
	public bool isBroken;
	public bool loadedFromRemote;
	public bool loadedFromDisc;
	public bool featured;
	public int updated;
	public StoreUrl url = new StoreUrl ();
	public FeaturedAdInfo featuredAdInfo = new FeaturedAdInfo ();

	public string GetPlatformBasedUrl ()
	{
#if UNITY_IOS
		return url.ios;
#else
		return url.android;
#endif
	}

	public class StoreUrl
	{
		public string android;
		public string ios;
	}

	public class FeaturedAdInfo
	{
		public Texture2D texture;
		public bool isBroken;
	}
}
