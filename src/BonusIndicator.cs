/*
 * Makes a sprite blink: two seconds after DoBlipBlip, its alpha alternates between 1 and 0.5 every
 * tenth of a second until StopBlipBlip.
 */
using UnityEngine;

public class BonusIndicator : MonoBehaviour
{
	float c;
	public bool hasBonus;
	bool indicator;
	public SpriteRenderer spRand;

	float a = 1;
	float b = 0.5f;
	float alpha = 1;

	public void DoBlipBlip ()
	{
		hasBonus = true;
		alpha = 1;
		CancelInvoke ();
		InvokeRepeating ("BlipBlip", 2, 0.1f);
	}

	public void StopBlipBlip ()
	{
		CancelInvoke ();
	}

	private void BlipBlip ()
	{
		spRand.color = new Color (spRand.color.r, spRand.color.g, spRand.color.b, a);
		// These three lines swap a and b without a temporary, so each call flips to the other
		// alpha value.
		a = a + b;
		b = a - b;
		a = a - b;
	}
}
