/*
 * Caches references to a row's two columns, found by fixed child positions, so other code reads
 * shadow and button parts through plain array lookups. SetReference fills the cache and runs from
 * the editor Reset hook. The getters return entries without checks.
 */
using UnityEngine;

public class RowCache : MonoBehaviour {

	public GameObject[] columns;
	public Transform[] columnTrans;
	public GameObject[] shadows;
	public GameObject[] buttons;
	public SpriteRenderer[] shadowSprite;
	public SpriteRenderer[] buttonSprite;
	public BonusIndicator[] bonusIndicator;
	public ClickListner[] clickListner;
	public BorderColorManager borderColorManager;

	private void Reset()
	{
		SetReference();
	}

	/// <summary>
	/// Expected hierarchy: child i of this row holds its column as second child. The column's first
	/// child is the shadow, with SpriteRenderer and BonusIndicator. Its second child is the button,
	/// with SpriteRenderer and ClickListner.
	/// </summary>
	public void SetReference()
	{
		columns = new GameObject[2];
		columnTrans = new Transform[2];
		shadows= new GameObject[2];
		buttons = new GameObject[2];
		shadowSprite= new SpriteRenderer[2];
		buttonSprite= new SpriteRenderer[2];
		bonusIndicator=new BonusIndicator[2];
		clickListner=new ClickListner[2];
		for (int i = 0; i < 2; i++) {
			columns[i] = gameObject.transform.GetChild (i).GetChild (1).gameObject;
			columnTrans[i] = gameObject.transform.GetChild (i).GetChild (1).transform;
			shadows[i] = columns[i].transform.GetChild (0).gameObject;
			buttons[i] = columns[i].transform.GetChild (1).gameObject;
			shadowSprite[i] = columns[i].transform.GetChild (0).GetComponent<SpriteRenderer> ();
			buttonSprite[i] = columns[i].transform.GetChild (1).GetComponent<SpriteRenderer> ();
			bonusIndicator[i] = columns[i].transform.GetChild (0).GetComponent<BonusIndicator> ();
			clickListner[i]=columns[i].transform.GetChild (1).GetComponent<ClickListner>();
		}
	}

	/// <summary>
	/// Index must be 0 or 1 in every getter, since each array holds two entries; any other value
	/// throws IndexOutOfRangeException.
	/// </summary>
	public GameObject GetColumn(int index)
	{
		return columns[index];
	}

	public GameObject GetShadow(int index)
	{
		return shadows[index];
	}

	public SpriteRenderer GetShadowSprite(int index)
	{
		return shadowSprite[index];
	}

	public GameObject GetButton(int index)
	{
		return buttons[index];
	}

	public SpriteRenderer GetButtonSprite(int index)
	{
		return buttonSprite[index];
	}

	public BonusIndicator GetBonusIndicator(int index)
	{
		return bonusIndicator[index];
	}

	public ClickListner GetClickListner(int index)
	{
		return clickListner[index];
	}
}
