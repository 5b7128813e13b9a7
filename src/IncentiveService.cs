/*
 * Runs the reward offers on a menu screen from state kept in PlayerPrefs. On Start it hides every
 * offer panel, then shows the free coin button for either a one-time bonus after enough games or a
 * repeating bonus after six hours, shows the character unlock button when the coin balance allows
 * it, and disables Facebook buttons already used. The chosen offer is kept in CURRENT_OFFER so
 * that DoCelebration, run when the player claims it, knows how many "vc" coins to grant and which
 * flag or timestamp to save. ActiveOfferButton and ActiveUnlockCharacterButton each hide their
 * whole group of panels before showing at most one.
 */
using UnityEngine;
using System.Collections;
using com.thecyravan.library.localize;
using static Notification;

public class IncentiveService : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake is kept; later copies leave the static reference unchanged.
	/// </summary>
	public static IncentiveService Instance;
	
	public enum OFFERS { FIRST_TIME, DAILY, WATCH_AD, FACEBOOK_LIKE, FACEBOOK_SHARE, FACEBOOK_INVITE}
	/// <summary>
	/// DoCelebration reads this to choose the reward; CheckToShowOffer assigns FIRST_TIME and DAILY
	/// before it shows the free offer button.
	/// </summary>
	public OFFERS CURRENT_OFFER;
	
	/// <summary>
	/// Hours that must pass since the stored timestamp before the daily offer shows again; for
	/// example, a claim at 9:00 makes it available again from 15:00.
	/// </summary>
	private const int MAX_HOURS_TO_SHOW_DAILY_OFFER = 6;
	/// <summary>
	/// PlayerPrefs key holding the last daily claim as text of the form
	/// Year_Month_Day_Hour_Minute_Second, as written by SaveCurrentTime and read back by GetTime.
	/// </summary>
	private const string DAILY_OFFER_TIME = "DAILY_OFFER_TIME";
	/// <summary>
	/// PlayerPrefs key set to 1 once the first-time bonus is granted; until then it reads as 0.
	/// </summary>
	private const string FIRST_TIME_OFFER = "IS_BONUS_FIRST_TIME";
	
	/// <summary>
	/// PlayerPrefs keys that SetFlagToFB sets to 1 once the matching Facebook reward is granted.
	/// </summary>
	public const string FB_LIKED = "FB_LIKED";
	public const string FB_INVITED = "FB_INVITED";
	public const string FB_SHARED = "FB_SHARED";
	
	void Awake ()
	{
		Debug.Log("Attached gameobject name : "+gameObject);
		if(Instance== null)
		{
			Instance = this;
		}
	}

	void Start () 
	{
		Debug.Log("IncentiveService");
		// Passing null hides all four offer panels, so only what the checks below turn on stays
		// visible.
		ActiveOfferButton(null);
		CheckToShowOffer();
		CheckToUnlockCharacter();
		CheckFBStatus();
	}
	
	public GameObject watchAdButton;
	public GameObject freeOfferButton;
	public GameObject success;
	public GameObject success80;
	
	public GameObject fbOption;
	public GameObject likeButton;
	public GameObject shareButton;
	public GameObject inviteButton;
	
	public GameObject characterOfferButton;
	public GameObject characterUnlockCelebrationButton;

	public UnityEngine.UI.Image itemImage;
	public ParticleSystem starParticle;
	public ParticleSystem starParticleForCharacter;
	
	public void CheckToUnlockCharacter()
	{
		// Needs at least 100 "vc" coins and at least one character that PurchaseManager reports as
		// available; if either fails, nothing here hides the button, so it keeps its current
		// state.
		if(IStore.GetBalance("vc") >= 100 && PurchaseManager.Instance.IsCharactersAvailable())
		{
			ActiveUnlockCharacterButton(characterOfferButton);
		}
	}
	
	public void CheckToShowOffer()
	{		
		// The first-time offer takes priority over the daily one; both use freeOfferButton, so
		// CURRENT_OFFER is the only thing that tells them apart when claimed.
		if(IsToShowFirstTimeFreeOffer())
		{
			CURRENT_OFFER = OFFERS.FIRST_TIME;
			
			ActiveOfferButton(freeOfferButton);
		}
		else if (IsToShowDailyOffer())
		{
			CURRENT_OFFER = OFFERS.DAILY;
			
			ActiveOfferButton(freeOfferButton);
		}
		
		if(IsToShowVideoAdOffer())
		{
			SetFlagToFirstTimeOffer();
			
			SaveCurrentTime(DAILY_OFFER_TIME);
			
			CURRENT_OFFER = OFFERS.WATCH_AD;
			
			ActiveOfferButton(watchAdButton);
		}
	}
	
	public void CheckFBStatus()
	{
		// Only the Button component is disabled, so the button stays visible but no longer
		// responds to clicks.
		if(IsAlreadyDoneInFB(FB_LIKED))
		{
			DisableButton(likeButton);
		}
		
		if(IsAlreadyDoneInFB(FB_INVITED))
		{
			DisableButton(inviteButton);
		}
		
		if(IsAlreadyDoneInFB(FB_SHARED))
		{
			DisableButton(shareButton);
		}
	}
	
	public void UnlockCharacter()
	{
		// The returned object must carry a PlayerInfo component, whose image is copied to
		// itemImage for the celebration panel.
		GameObject go = PurchaseManager.Instance.UnlockRandomCharacter();
		
		itemImage.sprite = go.GetComponent<PlayerInfo>().characterImage.sprite;
		// Stop before Play restarts the effect from the beginning even if an earlier burst is
		// still running.
		starParticleForCharacter.Stop();
		starParticleForCharacter.Play();
		
		SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
		
		ActiveUnlockCharacterButton(characterUnlockCelebrationButton);
	}

	public void DoCelebration ()
	{
		// The first-time case grants 80 coins and shows success80; every other case grants 25 and
		// shows success. Saving the flag or timestamp here keeps a claimed offer from reappearing
		// on the next Start.
		switch(CURRENT_OFFER)
		{
			case OFFERS.FIRST_TIME:
				IStore.Give("vc", 80);
				SetFlagToFirstTimeOffer();
				ActiveOfferButton(success80);
				break;
			case OFFERS.DAILY:
				IStore.Give("vc", 25);
				// Restarts the six-hour wait from the moment of claiming rather than from when the
				// offer first appeared.
				SaveCurrentTime(DAILY_OFFER_TIME);
				ActiveOfferButton(success);
				break;
			case OFFERS.WATCH_AD:
				IStore.Give("vc", 25);
				ActiveOfferButton(success);
				break;
			case OFFERS.FACEBOOK_LIKE:
				IStore.Give("vc", 25);
				SetFlagToFB(FB_LIKED);
				// Re-checking the Facebook flags disables the button just used straight away
				// instead of on the next Start.
				CheckFBStatus();
				ActiveOfferButton(success);
				break;
			case OFFERS.FACEBOOK_SHARE:
				IStore.Give("vc", 25);
				SetFlagToFB(FB_SHARED);
				CheckFBStatus();
				ActiveOfferButton(success);
				break;
			case OFFERS.FACEBOOK_INVITE:
				IStore.Give("vc", 25);
				SetFlagToFB(FB_INVITED);
				CheckFBStatus();
				ActiveOfferButton(success);
				break;
		}
		
		starParticle.Stop();
		starParticle.Play();
		
		// The reward may lift the balance to 100 or more, which can reveal the unlock button.
		CheckToUnlockCharacter();
	}
	
	IEnumerator UpdateRuby ()
	{
		float t = 0f;
		
		while(t < 1f)
		{
			t += Time.deltaTime / 2f;
			
			yield return null;
		}

		yield return null;
	}
	
	bool IsAlreadyDoneInFB(string key)
	{
		// GetInt returns 0 for a key that was never set, so an action never done reads as not
		// done.
		if(PlayerPrefs.GetInt(key) == 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Games that must be played before the one-time bonus is offered; with 3, it appears from the
	/// third game on until claimed.
	/// </summary>
	static int MAX_FIRST_TIME_OFFER_COUNTER = 3;
	
	bool IsToShowFirstTimeFreeOffer ()
	{
		// The game count arrives as text; int.Parse throws if it is not a plain integer.
		if(int.Parse(Stat.GetTotalGamePlayed()) >= MAX_FIRST_TIME_OFFER_COUNTER)
		{
			if(PlayerPrefs.GetInt(FIRST_TIME_OFFER) == 0)
			{
				return true;
			}
		}
		return false;
	}
	
	bool IsToShowDailyOffer ()
	{
		string lastTimeOfferIsSeen = PlayerPrefs.GetString(DAILY_OFFER_TIME);
		
		// On the very first check no timestamp exists, so one is saved and the offer first appears
		// six hours later instead of immediately.
		if(lastTimeOfferIsSeen == string.Empty)
		{
			SaveCurrentTime(DAILY_OFFER_TIME);
		}
		else
		{
			System.DateTime lastTime = GetTime(lastTimeOfferIsSeen);
			
			System.DateTime currentTime = System.DateTime.Now;
			
			// Both times are device local time, so changing the device clock moves when the offer
			// appears.
			System.Double hasPassedTime = (currentTime - lastTime).TotalHours;
			
			if(hasPassedTime >= MAX_HOURS_TO_SHOW_DAILY_OFFER)
			{
				return true;
			}
		}
		
		return false;
	}

	bool IsToShowVideoAdOffer ()
	{
		return false;
	}
	
	void DisableButton(GameObject button)
	{
		button.GetComponent<UnityEngine.UI.Button>().enabled = false;
	}
	
	System.DateTime GetTime(string timeString)
	{
		// Expects the six underscore-separated numbers written by SaveCurrentTime in year, month,
		// day, hour, minute, second order; fewer parts throw an index exception and non-numeric
		// parts throw a format exception.
		string[] timeData = timeString.Split(new char[]{'_'});
		
		return new System.DateTime(int.Parse(timeData[0]), 
									int.Parse(timeData[1]), 
									int.Parse(timeData[2]), 
									int.Parse(timeData[3]), 
									int.Parse(timeData[4]), 
									int.Parse(timeData[5]));
	}
	
	void SetFlagToFB (string key)
	{
		PlayerPrefs.SetInt(key, 1);
	}
	
	void SetFlagToFirstTimeOffer()
	{
		PlayerPrefs.SetInt(FIRST_TIME_OFFER, 1);
	}

	void SaveCurrentTime(string key)
	{
		// Parts are written without zero padding, which GetTime accepts since it parses each part
		// as a number.
		string timeString = System.DateTime.Now.Year+"_"+
							System.DateTime.Now.Month+"_"+
							System.DateTime.Now.Day+"_"+
							System.DateTime.Now.Hour+"_"+
							System.DateTime.Now.Minute+"_"+
							System.DateTime.Now.Second;
		
		PlayerPrefs.SetString(key, timeString);		
	}
	
	public void ActiveOfferButton (GameObject button)
	{
		watchAdButton.SetActive(false);
		freeOfferButton.SetActive(false);
		success.SetActive(false);
		success80.SetActive(false);
		
		if(button != null)
		{
			button.SetActive(true);
		}
	}
	
	public void ActiveUnlockCharacterButton(GameObject button)
	{
		characterOfferButton.SetActive(false);
		characterUnlockCelebrationButton.SetActive(false);
		
		if(button != null)
		{
			button.SetActive(true);
		}
	}
}
