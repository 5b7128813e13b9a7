/*
 * Slides a side menu in from off-screen while fading in a dark overlay behind it, and reverses
 * both to close it. Static flags record whether a fade or a move coroutine is running and whether
 * the menu is open, so other scripts can read the state and a new animation of a kind already
 * running is skipped. It also hides the Facebook like entry once the user has opened that page and
 * shows or hides the remove-ads button from the store's purchase state.
 */
using UnityEngine;
using System.Collections;

public class MoreMenuSlider : MonoBehaviour 
{	
	private const string KEY_FB_LIKE = "keyFbLike";
	
	/// <summary>
	/// Each flag is set true when its coroutine starts and false when it ends, so a show or hide
	/// call during an animation skips that half.
	/// </summary>
	public static bool isFade;
	public static bool isMove;
	public static MoreMenuSlider instance;
	public static bool isMoreMenuOpen;
	
	public RectTransform moreMenuHolder;
	public GameObject blackLayerGO;
	public UnityEngine.UI.Image blackLayerImage;
	
	public GameObject facebookLikeGO;
	
	public GameObject removeAdButton;
	
	/// <summary>
	/// Anchored positions of the menu holder; -1000 on x places it off-screen to the left.
	/// </summary>
	Vector3 hiddenPos = new Vector3(-1000, 0, 0);
	Vector3 visiblePos = new Vector3(0, 0, 0);
	
	void Awake()
	{
		instance = instance == null ? this : instance;
	}
	
	void Start()
	{
		// Reset on Start because the static value survives scene changes.
		isMoreMenuOpen = false;
		blackLayerGO.SetActive(false);
		CheckToHideFBLikeButton();
	}
	
	void OnEnable() 
	{
	}
	
	void OnDisable() 
	{
	}
	
	public void RemoveAdButton()
	{
		if(!IStore.IsPurchased(".removead"))
		{
			removeAdButton.SetActive(true);	
		}
		else
		{
			removeAdButton.SetActive(false);	
		}
	}
	
	public void ShowMoreMenu()
	{
		isMoreMenuOpen = true;
		blackLayerGO.SetActive(true);
		
		Color startColor = blackLayerImage.color;
		
        // The overlay keeps its current colour and only its alpha moves, up to 0.8 here.
        Color endColor = new Color(blackLayerImage.color.r, blackLayerImage.color.g, blackLayerImage.color.b, 0.8f);
		
		if(!isFade)
		{
			StartCoroutine(FadeIn(startColor, endColor));
		}
		
		if(!isMove)
		{
			StartCoroutine(MoveTo(hiddenPos, visiblePos));
		}
	}
	
	public void HideMoreMenu()
	{
		Color startColor = blackLayerImage.color;
		
        Color endColor = new Color(blackLayerImage.color.r, blackLayerImage.color.g, blackLayerImage.color.b, 0);
		
		if(!isFade)
		{
			StartCoroutine(FadeOut(startColor, endColor));
		}
		
		if(!isMove)
		{
			StartCoroutine(MoveTo(visiblePos, hiddenPos));
		}
	}
	
	IEnumerator MoveTo(Vector3 from, Vector3 to, float time = 0.2f)
	{
		isMove = true;
		
		var t = 0f;
		while(t <= time)
		{
			// Progress is elapsed over total time; since the loop can end just short of 1, the
			// assignment after it puts the menu exactly at the target.
			var p = t / time;
			moreMenuHolder.anchoredPosition = Vector3.Lerp(from, to, p);
			yield return null;
			t += Time.deltaTime;
		}
		moreMenuHolder.anchoredPosition = to;
		
		isMove = false;
	}
	
	IEnumerator FadeIn(Color startColor, Color endColor)
	{
		isFade = true;
		
		float time = 0.2f;
		float t = 0f;
        while (t <= time)
        {
            float percentage = t / time;
			
            blackLayerImage.color = Color.Lerp(startColor, endColor, percentage);
			yield return null;
            t += Time.deltaTime;
        }
		
		isFade = false;
	}
	
	IEnumerator FadeOut(Color startColor, Color endColor)
	{
		isFade = true;
		
		float time = 0.2f;
		float t = 0f;
        while (t <= time)
        {
            float percentage = t / time;
			
            blackLayerImage.color = Color.Lerp(startColor, endColor, percentage);
			yield return null;
            t += Time.deltaTime;
        }
		
		// The overlay object is turned off and the open flag cleared only after the fade finishes,
		// so during the hide the menu still counts as open.
		blackLayerGO.SetActive(false);
		
		isMoreMenuOpen = false;
		
		isFade = false;
	}

	void CheckToHideFBLikeButton()
	{
		if(PlayerPrefs.GetInt(KEY_FB_LIKE) == 1)
		{
			facebookLikeGO.SetActive(false);
		}
	}
	
	public void FacebookLike ()
	{
		Application.OpenURL("https://www.facebook.com/TheCyravan/");
		
		// The flag is saved as soon as the page is opened, since whether the user actually likes
		// it is not visible here.
		PlayerPrefs.SetInt(KEY_FB_LIKE, 1);
		
		CheckToHideFBLikeButton();
	}
}
