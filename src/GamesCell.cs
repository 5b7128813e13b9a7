/*
 * A list cell holding a game's link and picture; Open opens the link.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamesCell : MonoBehaviour {

	public string url;
	public RawImage image;
	
	public void Open () {
		Application.OpenURL(url);
	}
}
