/*
 * Shares the player's best score through ShareService, after first trying to get the Android write
 * storage permission. OpenPermissionPopup explains the need in a native dialog whose buttons
 * either request the permission or share without it. The permission callbacks registered on Start
 * then either initialise house ads and share when granted, show the explanation again when denied
 * once, or share anyway when denied forever. Share builds the message from localised text and the
 * high score.
 */
using UnityEngine;
using System;
using TheNextFlow.UnityPlugins;
using com.thecyravan.library.localize;
using com.thecyravan.services.Analytics;
using static Notification;
using Akk.NextMon;

public class Permission: MonoBehaviour 
{
	public static Permission Instance;
	
	void Awake()
	{
		if(Instance== null)
		{
			Instance = this;
		}
	}
	
	void Start () 
	{
		// Handlers are added on every Start and removed in OnDestroy.
		NativeActivity.OnPermissionGranted+= new NativeActivity.Permission(OnPermissionGranted);
		NativeActivity.OnPermissionDeniedOnce+= new NativeActivity.Permission(OnPermissionDeniedOnce);
		NativeActivity.OnPermissionDeniedForever+= new NativeActivity.Permission(OnPermissionDeniedForever);
		// House ads keep their images on the storage, so they start once writing is permitted.
		HouseAd.Initialize(NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE));
	}
	
	void OnDestroy()
	{
		// Removing new delegate instances works because delegates compare equal when they share
		// the same target and method.
		NativeActivity.OnPermissionGranted-= new NativeActivity.Permission(OnPermissionGranted);
		NativeActivity.OnPermissionDeniedOnce-= new NativeActivity.Permission(OnPermissionDeniedOnce);
		NativeActivity.OnPermissionDeniedForever-= new NativeActivity.Permission(OnPermissionDeniedForever);
	}
	
	public void OpenPermissionPopup ()
	{
		// When permission is already held, no dialog is shown and sharing starts at once.
		if(!NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
		{
			MobileNativePopups.OpenAlertDialog(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.access_permission)), 
												Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.needs_read_write)),
												Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.accept)),
												Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share_anyway)),
												() => 
		    									{
													AskWritePermission();
												}, 
												() => 
		    									{
													Share ();
												});
		}
		else
		{
			Share();
		}
	}
	
	public void AskWritePermission()
	{
		if(!NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
		{
			NativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
		}
		else
		{
			Share();
		}
	}
	
	private void OnPermissionGranted(string permission)
	{
		HouseAd.Initialize(true);
		Share();
	}

	private void OnPermissionDeniedOnce(string permission)
	{
		// A single denial shows the explanation again, so the user can still accept or choose to
		// share without the permission.
		OpenPermissionPopup();
	}

	private void OnPermissionDeniedForever(string permission)
	{
		Share();
	}
	
	public void Share ()
	{
		int score = ScoreManager.highScore;
		string message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.just_managed_a_score));
		// The localised text must contain "100"; its first occurrence becomes the score, so a
		// score of 57 turns "...100..." into "...57...".
		message = Replace100(message, message.IndexOf("100"), 3, score.ToString());
		
		// With no score the generic invitation text is shared instead of the score message built
		// above.
		if(score == 0)
		{
			message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game));
		}
		
		ShareService.instance.Share(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)),
									message);
	}
	
	public string Replace100(string str, int index, int length, string replace)
	{
	    // Math.Min shortens the removal when fewer than length characters remain; for "a100b" at
	    // index 1, "100" is removed and the score inserted there.
	    return str.Remove(index, Math.Min(length, str.Length - index)).Insert(index, replace);
	}
}
