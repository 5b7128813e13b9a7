/*
 * Plays the game's sounds and keeps the sound on/off choice in PlayerPrefs, where 0 or an unset
 * key means on and 1 means off, updating the sound icon on ContextMenu to match. Overall volume is
 * controlled through AudioListener.volume: it starts at 0 and is raised to 1 either by PlaySound
 * or by the fade coroutines. StartBgSound fades music in; StopBgSound fades it out, plays the game
 * over sound and fades the volume back up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour 
{
	private const string IS_SOUND = "isSound";
	public AudioSource bgSound;

	public AudioSource[] button;
	public AudioSource ruby;
	public AudioSource gameOver;
	public AudioSource freeze;
	public AudioSource bounce;
	public AudioSource celebrate;
	public AudioSource notEnoughRuby;
	
	public static int currentDrumSound;
	
	public static SoundManager Instance = null;
	public Sprite soundOnSprite, soundOffSprite;
	
	public static bool isSound;

	void Awake ()
	{
		if(Instance== null)
		{
			Instance = this;
		}
	}
	
	void Start()
	{
		// Sound stays muted until the first PlaySound call or a StartBgSound fade raises the
		// volume.
		AudioListener.volume = 0f;

		CheckSound();
	}

	public void CheckSound()
	{
		if(PlayerPrefs.GetInt(IS_SOUND) == 0)
		{
			isSound = true;
			
			ContextMenu.Instance.UISound.sprite = soundOnSprite;
		}
		else
		{
			isSound = false;
			
			ContextMenu.Instance.UISound.sprite = soundOffSprite;
		}
	}

	public void PlayBGSound ()
	{
		if(!bgSound.isPlaying)
		{
			bgSound.Play();
		}
	}
	
	/// <summary>
	/// The callback receives the new state and must not be null. Turning sound on does not restart
	/// the background music.
	/// </summary>
	public void ToggleSound(System.Action<bool> isSoundOn)
	{		
		if(isSound)
		{
			isSound = false;
			PlayerPrefs.SetInt(IS_SOUND, 1);
			
			ContextMenu.Instance.UISound.sprite = soundOffSprite;
			
			bgSound.Stop();
			
			isSoundOn(false);
		}
		else
		{
			isSound = true;
			PlayerPrefs.SetInt(IS_SOUND, 0);
			
			ContextMenu.Instance.UISound.sprite = soundOnSprite;

			isSoundOn(true);
		}
	}
	
	public void PlaySound (AudioSource audio)
	{
		// Volume is set to full even when sound is off; the flag check below decides whether
		// anything plays.
		AudioListener.volume = 1f;
		
		if(isSound && audio != null)
		{
			audio.Play();	
		}
	}
	
	public void StartBgSound ()
	{
		AudioListener.volume = 0f;

		if(PlayerPrefs.GetInt(IS_SOUND) == 0)
		{
			isSound = true;
			
			PlayBGSound();	
		}
		else
		{
			isSound = false;
			
			bgSound.Stop();
		}
		
		StartCoroutine(StartBackGroundMusic());
	}
	
	public void StopBgSound ()
	{
		CheckSound();
		
		StartCoroutine(StopBackGroundMusic());
	}

	IEnumerator StartBackGroundMusic ()
	{
		while(AudioListener.volume < 1f)
		{
			// Adding deltaTime takes about one second to go from 0 to 1.
			AudioListener.volume += Time.deltaTime;
			
			yield return null;
		}

		yield return null;
		
		AudioListener.volume = 1f;
	}
	
	IEnumerator StopBackGroundMusic ()
	{
		while(AudioListener.volume > 0f)
		{
			// Doubling deltaTime makes this fade take about half a second, and the later fade back
			// up the same.
			AudioListener.volume -= (Time.deltaTime * 2f);
			
			yield return null;
		}
		
		bgSound.Stop();
		
		AudioListener.volume = 0f;

		PlaySound(gameOver);

		while(AudioListener.volume < 1f)
		{
			AudioListener.volume += (2f * Time.deltaTime);

			yield return null;
		}
		
		// Stops every coroutine on this component, including a StartBackGroundMusic fade that may
		// still be running.
		StopAllCoroutines();
	}
}
