/*
 * Covers scene changes with a full-screen loading panel whose alpha Update moves every frame
 * toward opaque or clear, according to fadeDir. The Load coroutines turn the fade toward opaque,
 * wait until the panel covers the screen, then start an asynchronous scene load; OnLevelWasLoaded
 * clears the loading flag and fades the panel back out. Update also handles Escape in order of
 * priority: featured ad, notification popup, more menu, then pause during gameplay or Back
 * elsewhere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.thecyravan.library.localize;
using static Notification;

public class Navigation : MonoBehaviour
{
	public static Navigation Instance;
	public UnityEngine.UI.Image loadingPanel;
	public bool isInLoading;
	
	public float fadeSpeed = 0.8f;
	/// <summary>
	/// The panel starts opaque with direction -1, so the first scene fades in from behind it.
	/// </summary>
	private float alpha = 1f;
	private int fadeDir = -1;
	
	/// <summary>
	/// Each value is used as a scene build index once cast to int.
	/// </summary>
	public enum LEVEL
	{
		HOME = 0,
		GAMEPLAY,
		STAT,
		LANGUAGE,
		MORE,
		PURCHASE,
		FORTUNEWHEEL
	} 

	void Awake ()
	{
		if (Instance == null)
		{
			Init ();
		}
	}

	void Init ()
	{
		Instance = this;
	}
	
	public void LoadLevel(string levelName)
	{
		StartCoroutine(Load (levelName));
	}
	
	public void LoadLevel(Navigation.LEVEL levelNo)
	{
		StartCoroutine(Load ((int)levelNo));
	}

	public void LoadLevelWithWait (Navigation.LEVEL levelNo, float duration)
	{
		StartCoroutine(Load ((int)levelNo, duration));
	}

	void Update()
	{
		// At fadeSpeed 0.8 and direction -1, full to clear takes 1.25 seconds; Clamp01 holds alpha
		// between 0 and 1 while Update keeps applying the direction.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;	
		alpha = Mathf.Clamp01(alpha);	
		
		loadingPanel.color = new Color(loadingPanel.color.r, loadingPanel.color.g, loadingPanel.color.b, alpha);
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(FeaturedAdUi.isOpen)
			{
				FeaturedAdUi.Close();
				return;
			}
			else if(Notify.isOpened)
			{
				Notify.ClosePopUp();
				return;
			}
			
			if(MoreMenuSlider.isMoreMenuOpen && MoreMenuSlider.instance != null)
			{
				MoreMenuSlider.instance.HideMoreMenu();
				return;
			}
			
			// Escape does nothing further when timeScale is not 1, so repeated presses while time
			// is paused are ignored.
			if(Time.timeScale == 1f)
			{
				if((GlobalData.isInGamePlay) && !Tutorial.isInTutorial)
				{
					Manage.Instance.DoPause();	
				}
				else
				{
					Back();
				}
			}
		}
	}

	void AppExit ()
	{
		Notify.HideProgressBar ();
		
		Debug.Log("LOCALIZED : exit : "+Localize.GetMemberName(() => Messages.exit));
		Debug.Log("LOCALIZED : quit_game : "+Localize.GetMemberName(() => Messages.quit_game));
		
		Notify.OpenPopUp(
							Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.exit)), 
							Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.quit_game)), 
							TYPE.EXIT
						);
	}
	
	public void Back()
	{
		// At home, back asks to quit instead of loading.
		if(Application.loadedLevel == (int)LEVEL.HOME)
		{
			AppExit();
		}
		else
		{
			GlobalData.isInGameOver = false;
			GlobalData.isInGamePlay = false;
			Tutorial.isInTutorial = false;
			LoadLevel(LEVEL.HOME);
		}
	}
	
	/// <summary>
	/// No pause flag is taken, so this runs on both pausing and resuming while gameplay is active.
	/// </summary>
	void OnApplicationPause()
	{
	    if(GlobalData.isInGamePlay)
		{
			Manage.Instance.DoPause();
		}
	}
	
	IEnumerator Load(string levelName)
	{
		// Stops a second load from starting; calls made while loading end without any effect until
		// OnLevelWasLoaded clears the flag.
		if(!isInLoading)
		{
			isInLoading = true;
			
			// Direction 2 runs at 1.6 alpha per second, reaching opaque in 0.625 seconds, while
			// the wait returned is fadeSpeed, 0.8 seconds, so the screen is covered before the
			// load begins.
			yield return new WaitForSeconds(BeginFade(+2));
			
			Application.LoadLevelAsync(levelName);
		}
	}
	
	IEnumerator Load(int levelNo)
	{
		if(!isInLoading)
		{
			isInLoading = true;
			
			yield return new WaitForSeconds(BeginFade(+2));
			
			Application.LoadLevelAsync(levelNo);
		}
	}

	IEnumerator Load(int levelNo, float duration)
	{
		if(!isInLoading)
		{
			isInLoading = true;
			
			// The extra delay comes before the fade starts, so the current scene stays fully
			// visible during it.
			yield return new WaitForSeconds(duration);

			yield return new WaitForSeconds(BeginFade(+2));
			
			Application.LoadLevelAsync(levelNo);
		}
	}

	/// <summary>
	/// Sets the direction for Update and returns fadeSpeed as the number of seconds callers wait.
	/// </summary>
	public float BeginFade (int direction) 
	{
		fadeDir = direction;
		
		return (fadeSpeed);
	}

	void OnLevelWasLoaded()
	{
		isInLoading = false;
		BeginFade(-1);
	}
}
