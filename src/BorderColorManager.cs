/*
 * Colors a row's left and right border sprites and reports that color once to
 * BottomColorController when the object drops below its change height. ChangeColor rearms the
 * report. On game over the borders flash instead, and no report is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BorderColorManager : MonoBehaviour {

	public SpriteRenderer spLeft;
	public SpriteRenderer spRight;

	public bool alreadySend=false;
	public int targetColor;

	private bool blink=false;

	private void Start()
	{
		blink=false;
		alreadySend=false;
	}
	void Update()
	{
		// Runs once per game over, because blink stays true until ChangeColor clears it.
		if(GlobalData.isInGameOver && !blink)
		{
			blink=true;
			StopAllCoroutines();
			StartCoroutine(BlipBlip());
		}
		if(this.gameObject.transform.position.y<BottomColorController.colorChangePosition && !alreadySend && !blink && !GlobalData.isInGameOver)
		{
			alreadySend=true;
			BottomColorController.Instance.ChangeBottomColor(targetColor,this.gameObject);
		}
	}

	public void ChangeColor(int c)
	{
		targetColor=c;
		alreadySend=false;
		blink=false;
		spLeft.color = ColorBank.Instance.colors[c];
		spRight.color = ColorBank.Instance.colors[c];
	}

	/// <summary>
	/// Alternates normal and blip color three times, waiting PV.p1 at each step, so it ends showing
	/// the blip color.
	/// </summary>
	IEnumerator BlipBlip()
	{
		for(int i=0;i<3;i++)
		{
			spLeft.color= ColorBank.Instance.colors[targetColor];
			spRight.color= ColorBank.Instance.colors[targetColor];
			yield return PV.p1;
			spLeft.color= ColorBank.Instance.blipColors[targetColor];
			spRight.color= ColorBank.Instance.blipColors[targetColor];
			yield return PV.p1;

		}
		yield return null;
	}

	/// <summary>
	/// Editor reset hook that expects the first two children to hold the left and right sprites.
	/// </summary>
	private void Reset()
	{
		spLeft= transform.GetChild(0).GetComponent<SpriteRenderer>();
		spRight= transform.GetChild(1).GetComponent<SpriteRenderer>();
	}

}
