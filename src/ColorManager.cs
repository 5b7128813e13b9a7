/*
 * Fills rows of tiles with shuffled colours and queues each row's non-bonus colours and tile
 * objects. SetColor builds ten rows per view. For each row it fixes the active columns, shuffles
 * colours 0 to 4 without the previous target, may swap in a bonus tile, and makes sure the current
 * target colour is showing. SetStartColor pops the oldest queued row and picks the target tile
 * from it. IsGapsNeeded counts rows per chunk. At each chunk end it moves the target colour on and
 * asks DifficultyManager for the next chunk length.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorManager : MonoBehaviour {
	public static ColorManager Instance; 
	public  GameObject view1;
    public  GameObject view2;
	public bool stormComming ;
	public int disAbleStromRow;
	bool inStorm;
	List<int> colorListRandomer = new List<int>();
	List<int> colorList = new List<int>();
	int preTargetColor = -1;
    private bool afterStorm;
	private Transform rowTransform;
	private Transform button;
	private Transform shadow;
	int score;
	public Image[] img;
	int rowGenerated;
	int numberOfgaps;
	int targetColor;
	int columnSize = 2;
	public static int ChunkLength;
	int length;
	List<int> column = new List<int>();
	List<int> activeColumn = new List<int>();
	/// <summary>
	/// Parallel queues with one entry per built row, holding colours and matching button objects in
	/// the same order; SetStartColor consumes index 0 of both.
	/// </summary>
	public List<List<int>> reserveColorInGrid = new List<List<int>> ();
	public List<List<GameObject>> reserveGameObjectInGRid = new List<List<GameObject>>();
	bool isToSetNextStrom;

	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		for(int i=0;i<5;i++)
		{
			{
                colorListRandomer.Add(i);
			}
		}
		for(int i =0;i<TilesManager.maxColumnSize;i++)
		{
			{
                column.Add(i);
			}
		}
		stormComming = false;
	
	}
	void Start()
	{
		length = 0;
		ChunkLength = DifficultyManager.Instance.DecideWhichChunckToGenerate();
		SetColor(view1);
        SetColor(view2);
		img[2].color = ColorBank.Instance.colors[0];
		SetStartColor(1);
	}

	public void SetColor(GameObject view)
	{
		// i runs 1, 3, ... 19, so each view gets ten rows, and i is stored as the row coordinate
		// in every click listener's cell.
		for(int i = 1;i<20;i+=2)
		{
			rowTransform = ReferenceHolder.Instance.GetRow();
			RowManager rowManager = ReferenceHolder.Instance.GetRowScript();			
			RowCache rowCache = rowManager.rowCache;
			rowManager.StopEffect();
			
			// Called for its side effects: it advances the chunk counter and may change
			// targetColor and preTargetColor before this row is coloured.
			if(IsGapsNeeded())
			{
			}

			ActiveRandomColumn(rowTransform,rowCache);
			DoSuffle(view,i);
			rowTransform.gameObject.SetActive(true);
			List<int> temp = new List<int>();
			temp.Clear();
			List<GameObject> temp2 = new List<GameObject>();
			for(int k = 0;k<activeColumn.Count;k++)
			{
				int index = activeColumn[k];
				shadow = rowCache.shadows[index].transform;
				shadow.gameObject.SetActive(true);
				button = rowCache.buttons[index].transform;
				button.gameObject.SetActive(true);

				SpriteRenderer buttonSprite = rowCache.shadowSprite[index] ;
				SpriteRenderer buttonRenderer = rowCache.buttonSprite[index];
				
				buttonSprite.color = Color.white;
				buttonRenderer.color = Color.white;
				// Bonus tiles are kept out of the reserve lists, so a row's entry can be shorter
				// than activeColumn.
				if(colorList[k] == TilesManager.bonusTilesIdentifier)
				{
					buttonSprite.sprite = ColorBank.Instance.bonusSprite;
					rowCache.bonusIndicator[index].DoBlipBlip();
				}
				else
				{
					buttonSprite.sprite = ColorBank.Instance.buttonSprite;
					rowCache.bonusIndicator[index].StopBlipBlip();
					temp.Add(colorList[k]);
					temp2.Add(buttonRenderer.gameObject);
					buttonSprite.color = ColorBank.Instance.colors[colorList[k]];
				}
				rowCache.clickListner[index].cell = new Vector2(i,colorList[k]);
				rowCache.clickListner[index].inStorm = inStorm;
				rowCache.clickListner[index].targetColor = this.targetColor;
				rowManager.borderColorManager.ChangeColor(this.targetColor);
			}
			afterStorm = false;
			reserveColorInGrid.Add(temp);
			reserveGameObjectInGRid.Add(temp2);
		}
	}

	/// <summary>
	/// set target color & target to game object
	/// </summary>
	public void SetStartColor(int targetRow)
	{
		int rand = Random.Range(0,reserveColorInGrid[0].Count);
		// The target colour is read from the listener on child 1 of the random tile's parent. The
		// loop then takes the last tile in the row with that colour, and if none matches the
		// random pick stands.
		int targetSelectedColor = reserveGameObjectInGRid[0][rand].transform.parent.GetChild(1).GetComponent<ClickListner>().targetColor;
		for(int i =0;i<reserveColorInGrid[0].Count;i++)
		{

			if(reserveColorInGrid[0][i] == targetSelectedColor)
			{
				rand = i;
			}
		}
		TilesManager.target = reserveGameObjectInGRid[0][rand];
		reserveColorInGrid.RemoveAt(0);
		reserveGameObjectInGRid.RemoveAt(0);

	}

	public void ActiveRandomColumn(Transform rowTransform, RowCache rowCache)
	{		
		activeColumn.Clear();
		score++;

		
			columnSize = 2;
		
		for(int i=0;i<columnSize;i++)
		{
			int index = Random.Range(0,column.Count);
			activeColumn.Add(column[index]);
			column.RemoveAt(index);
			
		}
		// The random picks are overwritten, so columns 0 and 1 are always the active ones. The
		// loop above only shrinks column, which is rebuilt below and needs at least two entries.
		activeColumn[0] = 0;
		activeColumn[1] = 1;
		
		column.Clear();
		for(int i = 0;i<TilesManager.maxColumnSize;i++)
		{
			{
                column.Add(i);
			}
			
		}
	}


	public void DoSuffle(GameObject view,int row)
	{
		colorList.Clear();
		
		// Draws colours 0 to 4 without replacement and skips preTargetColor. With preTargetColor
		// -1 that gives five entries; after the first chunk change it gives four, e.g. 3,0,4,1
		// when 2 is excluded.
		while(colorListRandomer.Count>0)
		{		
			int index = Random.Range(0,colorListRandomer.Count);
			if(colorListRandomer[index] != preTargetColor)
			{			
				colorList.Add(colorListRandomer[index]);

			}
			colorListRandomer.RemoveAt(index);
		}
		
		DifficultyManager.Instance.GenerateRow();
		int identifier = DifficultyManager.Instance.GetBonusOrLife();
		if(identifier!= -1)
		{
			// Only the first columnSize entries reach the tiles, so the bonus replaces one of the
			// two visible colours.
			int index = Random.Range(0,columnSize);
			colorList[index] = identifier;
		}
		
		StayOneColor();
		
		colorListRandomer.Clear();
		for(int i= 0;i<5;i++)
		{
			colorListRandomer.Add(i);
		}
	}

	/// <summary>
	/// If the target colour is already in the first columnSize entries nothing changes. Otherwise
	/// one of them, chosen at random, is overwritten, and this can be the bonus slot set just
	/// before.
	/// </summary>
	public void StayOneColor()
	{
		int index = Random.Range(0,columnSize);
		for(int i =0;i<columnSize;i++)
		{
			if(colorList[i] == targetColor)
			{
				
				index = i;
				return;
			}
		}
		colorList[index] = targetColor;
	}

	public bool IsGapsNeeded()
	{
		// Example with ChunkLength 3: the first three calls return false as length goes from 0 to
		// 3. The fourth call saves 2 as preTargetColor, moves the target to 3, draws a new chunk
		// length, resets length and returns true.
		if(length < ChunkLength)
		{
			length++;
			return false;
		}
		else
		{
			if(length == ChunkLength )
			{
				preTargetColor = targetColor;
				ChunkLength = DifficultyManager.Instance.DecideWhichChunckToGenerate();
				targetColor = (targetColor+1)%5;
				
				length = 0;
			}
			
			return true;
		}
		
	}
    
}
