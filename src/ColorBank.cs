/*
 * At Awake, shuffles the first five entries of colors and blipColors with one shared permutation,
 * so each color stays paired with its blip color.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorBank : MonoBehaviour {

	public static ColorBank Instance;
	public static int sameColorFlag = 10;
	public Color[] colors;
	public Color[] blipColors;
	public Sprite bonusSprite;
	public Sprite buttonSprite;

	private Color[] cacheColors= new Color[5];
	private Color[] blipCacheColors= new Color[5];

	private void Awake()
	{
		if(Instance==null)
			Instance=this;
		List<int> rand = new List<int>();
		for(int i = 0; i<cacheColors.Length; i++)
		{
			cacheColors[i]=colors[i];
			blipCacheColors[i]=blipColors[i];
			rand.Add (i);
		}
		int j=0;
		// Each pass picks a random remaining original index, and Random.Range's exclusive upper
		// bound keeps num valid.
		while(rand.Count>0)
		{
			int num = Random.Range(0,rand.Count);
			colors[j]=cacheColors[rand[num]];
			blipColors[j++]=blipCacheColors[rand[num]];
			rand.RemoveAt(num);
		}
	}
}
