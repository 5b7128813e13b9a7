/*
 * Plays a two-ring burst at a tile's position in that tile's colour. SetPosition sets both rings
 * to zero scale and full alpha and starts the first ring. Update then runs four flag-driven
 * stages: the first ring grows, and once it passes 0.1 it begins fading and starts the second
 * ring, which grows and fades the same way. Each ring snaps back to zero scale and stops once its
 * scale passes 10.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
	public static BonusManager Instance;

	bool isFirstEffectOn;
	bool isFirstFadeOutOn;

	bool isSecondEffectOn;
	bool isSecondFadeOutOn;

	Vector2 scale1;
	Vector2 scale2;

	public GameObject bonus2;
	public SpriteRenderer[] img;

	private void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
		// Starts hidden at zero scale until SetPosition runs.
		transform.localScale = Vector2.zero;
		isFirstEffectOn = false;
		isSecondEffectOn = false;
		isFirstEffectOn = false;
	}

	private void Update ()
	{
		if (isFirstEffectOn) {
			StartFirstEffect ();
		}

		if (isFirstFadeOutOn) {
			DoFirstFadeOut ();
		}

		if (isSecondEffectOn) {
			StartSecondEffect ();
		}

		if (isSecondFadeOutOn) {
			DoSecondFadeOut ();
		}
	}

	public void SetPosition (Vector2 pos, int colorIndex)
	{

		transform.position = pos;
		bonus2.transform.position = pos;

		scale1 = scale2 = Vector2.zero;
		transform.localScale = scale1;
		bonus2.transform.localScale = scale1;
		// Unity Color channels run from 0 to 1, so 255 here is far above full opacity. That is why
		// DoFirstFadeOut and DoSecondFadeOut subtract 2000 per second and stop below 10.
		img [0].color = new Color (ColorBank.Instance.colors [colorIndex].r, ColorBank.Instance.colors [colorIndex].g, ColorBank.Instance.colors [colorIndex].b, 255);
		img [1].color = new Color (ColorBank.Instance.colors [colorIndex].r, ColorBank.Instance.colors [colorIndex].g, ColorBank.Instance.colors [colorIndex].b, 255);

		isFirstEffectOn = true;
		isFirstFadeOutOn = false;

		isSecondEffectOn = false;
		isSecondFadeOutOn = false;
	}

	void StartFirstEffect ()
	{
		if (transform.localScale.x > 10) {
			isFirstEffectOn = false;
			transform.localScale = Vector2.zero;
			return;
		}
		// At 3 per second the first ring passes 0.1 after about 0.03 seconds, which starts its
		// fade and the second ring together.
		if (transform.localScale.x > 0.1f && !isFirstFadeOutOn) {
			isFirstFadeOutOn = true;
			isSecondEffectOn = true;
		}
		// Growing from 0 to the stop size of 10 at 3 per second takes about 3.3 seconds.
		scale1.x += 3 * Time.deltaTime;
		scale1.y = scale1.x;
		transform.localScale = scale1;
	}

	void DoFirstFadeOut ()
	{
		img [0].color = new Color (img [0].color.r, img [0].color.g, img [0].color.b, img [0].color.a - 2000 * Time.deltaTime);
		// From 255 at 2000 per second, the alpha falls below 10 after about 0.12 seconds.
		if (img [0].color.a < 10) {
			isFirstFadeOutOn = false;
		}
	}

	void StartSecondEffect ()
	{
		if (bonus2.transform.localScale.x > 10) {
			isSecondEffectOn = false;
			bonus2.transform.localScale = Vector2.zero;
			return;
		}
		if (bonus2.transform.localScale.x > 0.1f && !isSecondFadeOutOn) {
			isSecondFadeOutOn = true;
		}
		scale2.x += 3 * Time.deltaTime;
		scale2.y = scale2.x;
		bonus2.transform.localScale = scale2;
	}

	void DoSecondFadeOut ()
	{
		img [1].color = new Color (img [1].color.r, img [1].color.g, img [1].color.b, img [1].color.a - 2000 * Time.deltaTime);
		if (img [1].color.a < 10) {
			isSecondFadeOutOn = false;
		}
	}

	/// <summary>
	/// Only this object moves; bonus2, the scales and the colours stay as they are, and no effect
	/// starts.
	/// </summary>
	public void SetButtonEffectPosition (Vector2 pos, int colorIndex)
	{
		transform.position = pos;
	}
}
