/*
 * Caches the rows under rowParent and the button and shadow parts of each row's two columns. It
 * hands rows out in a rotating order of 20. GetRow advances a cursor, and the Get…Sprite and
 * Get…Object accessors read the row that GetRow returned last. So GetRow must be called before
 * them. HoldRefference must run first to fill rows and totalRow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReferenceHolder : MonoBehaviour
{

  
    public static ReferenceHolder Instance = null;
    public Transform rowParent;
    public List<GameObject> rows;
    public RowManager[] rowScript;
    public List<ColumnId> totalRow;
    private int currentReferenceIndex;
    private int currentReferenceRowManager;
    public static int clickedrow;
  


    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        currentReferenceIndex = 0;
        currentReferenceRowManager = 0;
        clickedrow = 0;
       
    }



    public Transform GetRow()
    {

        // Wraps the cursor to 0..19 and then post-increments it, so rows needs at least 20
        // entries. After rows[19] is returned the cursor sits at 20 until the next call wraps it.
        currentReferenceIndex %= 20;
  
            return rows[ currentReferenceIndex++].transform;
        
       

       
    }


    public RowManager GetRowScript()
    {
        // Uses its own cursor, separate from GetRow's, cycling through the first 20 entries of
        // rowScript.
        currentReferenceRowManager %= 20;
        return rowScript[currentReferenceRowManager++];
    }


    public bool IsActiveRow(int index)
    {
        return rows[index].activeSelf;
        
    }

    public GameObject GetClickedRow(int increment=0)
    {
        // Adds the offset, wraps and then advances. With clickedrow 19 and increment 2 it returns
        // rows[1] and leaves clickedrow at 2.
        clickedrow = clickedrow + increment;
        clickedrow %= 20;
        return rows[clickedrow++];

    }

    public Image GetButtonSprite(int index)
    {
        // currentReferenceIndex − 1 is the row GetRow returned last; before any GetRow call this
        // index is −1 and the lookup throws.
        return totalRow[currentReferenceIndex-1].column[index].buttonImg;
    }

    public Image GetShadowSprite(int index)
    {
        return totalRow[currentReferenceIndex-1].column[index].shadowImg;
    }

    public GameObject GetButtonObject(int index)
    {
        return totalRow[currentReferenceIndex - 1].column[index].buttonObject;
    }
    public GameObject GetShadowObject(int index)
    {
        return totalRow[currentReferenceIndex - 1].column[index].shadowObject;
    }



    /// <summary>
    /// Rebuilds both lists in hierarchy order of RowManager children. Each row's first two children
    /// must each have a shadow at child 0 and a button at child 1. rowScript is not refilled here.
    /// </summary>
    public void HoldRefference()
    {
        rows.Clear();
        totalRow.Clear();
      
        RowManager[] getChilds = rowParent.GetComponentsInChildren<RowManager>();

        for (int i = 0; i < getChilds.Length; i++)
        {
            rows.Add(getChilds[i].gameObject);

            totalRow.Add(new ColumnId());
            
          


            for (int j = 0; j <2; j++)
            {
                totalRow[i].column.Add(new ButtonAndShadowSprite());
                totalRow[i].column[j].buttonImg = getChilds[i].transform.GetChild(j).GetChild(1).GetComponent<Image>();
                totalRow[i].column[j].buttonObject = getChilds[i].transform.GetChild(j).GetChild(1).gameObject;
                totalRow[i].column[j].shadowObject= getChilds[i].transform.GetChild(j).GetChild(0).gameObject;
                totalRow[i].column[j].shadowImg= getChilds[i].transform.GetChild(j).GetChild(0).GetComponent<Image>();
            }
        }
    }

}


[System.Serializable]
public class ColumnId
{
    public List<ButtonAndShadowSprite> column = new List<ButtonAndShadowSprite>();
}
