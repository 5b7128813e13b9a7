/*
 * Builds the more-games list from the cached JSON read on Start. CreateItem instantiates a cell
 * under the parent, gives it its link, and loads its cached picture synchronously. It activates
 * the cell once the texture is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MoreGames : MonoBehaviour {
	public const string BUILD_ID = "com.thecyravan.dropple";
	public GameObject parent;
	public GameObject cell;
	private List<GameObject> gamesList = new List<GameObject>();
    
	void Start () {
		ParseJSON (JSONService.GetJSONFromResources(), success => { 
		});
	}
	
	void ParseJSON (string jsonString, Action<bool> success) {
	}

	private void CreateItem (string url, string imageName) {
		GameObject g = Instantiate (cell);
		// Setting transform.parent keeps world position, so local position and scale are reset
		// below.
		g.transform.parent = parent.transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localScale = new Vector3 (1, 1, 1);
		g.GetComponent<GamesCell> ().url = url;
		GetImage (imageName, texture => { 
			g.GetComponent<GamesCell> ().image.texture = texture;
			g.gameObject.SetActive (true);
		});
		gamesList.Add (g);
	}

	private void GetImage (string imageName, Action<Texture2D> image) {
		// Adds ".png" to match the name JSONService.Save writes.
		image.Invoke (JSONService.LoadImage (imageName + ".png"));
	}
}
