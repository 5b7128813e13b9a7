/*
 * Drives one scrolling row. Each frame, Update registers the row with ScreenManager as it nears
 * the view. If the row falls past the bottom unhandled, it either halts play through
 * TilesManager.MoveUp or scores. StartEffect fades and shrinks the row, then disables it.
 * StopEffect rearms every flag so a disabled row can be reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RowManager : MonoBehaviour {

	public static RowManager Instance;
	public BorderColorManager borderColorManager;
	public RowCache rowCache;
	public static float height ;

	private bool isInserted=false;
	public bool rowChecked = false;
	public bool hasPower=false;
	public bool disAblePower=false;
	public int targetColor;
	private bool alreadySend=false;

	void Awake()
	{
		if(Instance==null)
			Instance = this;

		rowChecked = false;
		hasPower = false;
		// World y of the screen's top edge plus half a unit, so insertion happens just above the
		// visible area.
		height = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)).y+0.5f;	
	}

	void Update()
	{
		CheckPosition();
	}

	private void CheckPosition()
	{
		// StartEffect or TilesManager.DeActiveRow set rowChecked, so a handled row never triggers
		// the miss check.
		if(rowChecked)
			return;
		if(this.gameObject.activeSelf)
		{
			if (gameObject.transform.position.y < -4.5f && !rowChecked)
			{
				rowChecked = true;
				// With dontDie set, a missed row counts as a point instead of stopping the scroll.
				if (!ClickListner.dontDie)
					TilesManager.Instance.MoveUp(100f);
				else
					ScoreManager.Instance.IncreaseScore();
			}
		}

		if (gameObject.transform.position.y < height && !isInserted&&this.gameObject.activeSelf)
		{
			ScreenManager.Instance.Insert(gameObject);
			isInserted = true;
		}
	}

	public void StartEffect(bool power=false)
	{
		rowChecked = true;
		StartCoroutine(Fade());
		StartCoroutine(Zooming(Vector3.zero, 0.5f));
	}

	public void StopEffect()
	{
		StopAllCoroutines();
		rowChecked=false;
		alreadySend=false;
		isInserted=false;
		hasPower=false;
		gameObject.SetActive(true);
			
		rowCache.columns[0].transform.localScale= PV.V_1_1_1;
		rowCache.columns[1].transform.localScale= PV.V_1_1_1;
	}

	public IEnumerator Fade()
	{
		List<SpriteRenderer> img=new List<SpriteRenderer>();
		for(int i=0;i<TilesManager.maxColumnSize;i++)
		{
			img.Add(rowCache.shadowSprite[i]);
			img.Add(rowCache.buttonSprite[i]);
		}
		// Alpha drops by 2 per second, so from 1 the fade lasts about half a second; only the
		// first shadow's alpha ends the loop.
		while (img[0].color.a > 0)
		{
			for(int i=0;i<TilesManager.maxColumnSize;i++)
			{
				int k = 2*i;
				img[k].color = new Color(img[k].color.r, img[k].color.g, img[k].color.b, img[k].color.a-(2*Time.deltaTime));
				img[k+1].color = new Color(img[k+1].color.r, img[k+1].color.g, img[k+1].color.b, img[k+1].color.a-(2*Time.deltaTime));
			}
			yield return null;
		}
		rowCache.columns[0].transform.localScale= PV.V_1_1_1;
		rowCache.columns[1].transform.localScale= PV.V_1_1_1;
		for(int i=0;i<img.Count;i++)
		{
			img[i].color = new Color(img[i].color.r, img[i].color.g, img[i].color.b, 1);	
		}
		// Deactivating stops this component's coroutines, including Zooming if it is still
		// running; scale was already restored above.
		gameObject.SetActive(false);
	}

	public IEnumerator Zooming(Vector3 target, float time)
	{
		List<Transform> zoomOutObject=new List<Transform>();
		for(int i=0;i<TilesManager.maxColumnSize;i++)
		{
			if (rowCache.shadows[i].activeSelf)
				zoomOutObject.Add(rowCache.columnTrans[i]);
		}
		for (float t = 0; t <= time; t += Time.deltaTime)
		{
			float percentage = t / time;
			for(int i=0;i<zoomOutObject.Count;i++)
			{
				// Lerping from the current scale with a growing fraction eases toward target; the
				// loop below then snaps to it exactly.
				zoomOutObject[i].localScale = Vector3.Lerp(zoomOutObject[i].localScale, target, percentage);
			}
			yield return null;
		}
		for(int i=0;i<zoomOutObject.Count;i++)
		{
			zoomOutObject[i].localScale = target;
		}
		zoomOutObject.Clear();
	}
}
