/*
 * Tracks the rows on screen and runs two end-of-play paths. Insert and Delete keep the list and
 * its count in step. ClearScreen scores and removes rows until none remain. ToMuchDown saves the
 * score, blocks clicks, stops speed and sound, then shakes the main camera ten steps before
 * handing over to game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour {
	public static ScreenManager Instance; 
	public List<GameObject> onScreenRows;
	public GameObject screen;
	public int totalActiveRowInScreen;

	void Awake()
	{
		if(Instance==null)
		{
			Instance = this;
		}
		totalActiveRowInScreen = 0;
		onScreenRows = new List<GameObject>();
	}

	public void Insert(GameObject row)
	{
		onScreenRows.Add(row);
		totalActiveRowInScreen++;
	}

	public void Delete(GameObject row)
	{
		onScreenRows.Remove(row);
		totalActiveRowInScreen--;
	}

	public  void ClearScreen()
	{
		// The loop ends only if DeActiveRow lowers totalActiveRowInScreen, for example by calling
		// Delete on the row.
		while(totalActiveRowInScreen>0)
		{			
			ScoreManager.Instance.IncreaseScore();
			DifficultyManager.Instance.UpgradeSpeed();
			int startRowId = (int)(ClickListner.targetCell.x+ 2) % 20 ;//0 work as 20 hare
			TilesManager.Instance.DeActiveRow(onScreenRows[0],null,true);
			ColorManager.Instance.SetStartColor(startRowId);
		}
	}

	public void ToMuchDown()
	{
		PlayerPrefs.SetInt("lastScore",ScoreManager.score);
		ClickListner.invalidClick = true;
		TilesManager.speed = 0;
		DifficultyManager.Instance.Stop();
		SoundManager.Instance.StopBgSound();
		StartCoroutine(ShakeCamera());
		
	}

	IEnumerator ShakeCamera()
	{
		
		int i= 0;
		Vector3 pos = Vector2.zero;
		while(i<10)
		{
			i++;
			Vector2 rand = UnityEngine.Random.insideUnitCircle/12;
			Camera.main.transform.position = new Vector3(pos.x+ rand.x,pos.y+rand.y,Camera.main.transform.position.z);
			yield return PV.p02;
		}
		
		yield return PV.P2;
		
		Manage.Instance.DoGameOver();
	}
	
}
