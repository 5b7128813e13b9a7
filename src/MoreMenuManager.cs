/*
 * Opens and closes a menu of items with a staggered zoom. Start collapses every item to scale zero
 * and hides them. ZoomIn scales items up in array order, starting each 0.02 seconds apart. ZoomOut
 * shrinks them in reverse order, then hides moreItem.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoreMenuManager : MonoBehaviour {

	public static MoreMenuManager instance;
	public GameObject moreMenuItemShowButton, moreMenuItemHideButton, moreItem;
	public GameObject[] moreItems;
	
	void Awake () {
		instance = instance == null ? this : instance;
	}
	
	void Start () {
		moreItem.SetActive (false);
		moreMenuItemHideButton.SetActive (false);
		for (int i = 0; i < moreItems.Length; i++) {
			moreItems[i].GetComponent <RectTransform>().localScale = Vector3.zero;
			moreItems[i].SetActive (false);
		}
	}
	
	IEnumerator ZoomIn () {
		for (int i = 0; i < moreItems.Length; i++) {
			StartCoroutine (ZoomingIn (moreItems [i]));
			yield return new WaitForSeconds (0.02f);
		}
	}
	
	IEnumerator ZoomingIn (GameObject obj) {
		RectTransform rect = obj.GetComponent <RectTransform>();
		
		// Activated before scaling so the growth is visible.
		obj.SetActive (true);
		float time = 0.1f;
		float t = 0;
		while (t <= time) {
			float percentage = t / time;
			// Over time 0.1, t of 0.05 gives percentage 0.5 and a half-size item.
			rect.localScale = Vector3.Lerp (Vector3.zero, Vector3.one, percentage);
			yield return null;
			t += Time.deltaTime;
		}
		// The loop can end with t just past 0.1 or just short of it, so the scale is snapped to
		// exactly one.
		rect.localScale = Vector3.one;
	}
	
	IEnumerator ZoomOut () {
		for (int i = moreItems.Length - 1; i >= 0; i--) {
			StartCoroutine (ZoomingOut (moreItems [i]));
			yield return new WaitForSeconds (0.02f);
		}
		// Runs 0.02 seconds after the last item's shrink starts, not after it finishes.
		moreItem.SetActive (false);
	}
	
	IEnumerator ZoomingOut (GameObject obj) {
		RectTransform rect = obj.GetComponent <RectTransform> ();
		
		float time = 0.1f;
		float t = 0;
		while (t <= time) {
			float percentage = t / time;
			rect.localScale = Vector3.Lerp (Vector3.one, Vector3.zero, percentage);
			yield return null;
			t += Time.deltaTime;
		}
		rect.localScale = Vector3.zero;
		// Hidden only after reaching zero scale, so the shrink stays visible.
		obj.SetActive (false);
	}
}
