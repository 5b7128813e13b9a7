/*
 * When the menu starts, loads and shows the Facebook friend list if the player is logged in, or
 * hides it otherwise, and then applies the sound setting.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ContextMenu : MonoBehaviour
{
	public static ContextMenu Instance;
	public Image UISound;
	
	private void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	private void Start ()
	{
		if (FBActionHandler.Instance.IsLoggedIn) {
			FBActionHandler.Instance.LoadScore ();
			FBActionHandler.Instance.ShowFriendListUI (true);
			FBActionHandler.Instance.GetRequests ();
			FBActionHandler.Instance.RepositionFriendList ();
			FBActionHandler.Instance.UpdateScoreLocalization ();
		} else {
			FBActionHandler.Instance.ShowFriendListUI (false);
		}
		SoundManager.Instance.CheckSound ();
	}

	public void HideMenu (Action<bool> isHidden)
	{
		StartCoroutine (Hiding (delegate(bool isDone) {
			isHidden (isDone);
		}));
	}
	
	/// <summary>
	/// Waits half a second on the shared PV.P5 and reports completion to the caller before hiding
	/// the game-over score texts; HideMenu only forwards the callback.
	/// </summary>
	private IEnumerator Hiding (Action<bool> isDone)
	{
		yield return PV.P5;
		isDone (true);
		ScoreManager.Instance.UIGameOverScore.gameObject.SetActive (false);
		ScoreManager.Instance.UIGameOverHighScore.gameObject.SetActive (false);
		yield return null;
	}

}
