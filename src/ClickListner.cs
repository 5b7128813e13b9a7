/*
 * Handles a press on one tile. The tile matching TilesManager.target scores, speeds up play, plays
 * hit and stick effects, retires its row and advances the start colour. A bonus-column tile plays
 * the bonus burst and clears the screen. With dontDie set, any other tile still scores; otherwise
 * the press is a miss and the tiles move up by 200.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickListner : MonoBehaviour , IPointerDownHandler
{
	public static ClickListner Instance = null;
	
	public GameObject siblingsShadow;
	
	public Vector2 cell;
	public static Vector2 targetCell;
	
	public static bool invalidClick;
	public bool inStorm;
	public int targetColor;
	public static bool dontDie;
	
	private void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
		invalidClick = false;
		inStorm = false;
	}
	
	public void OnPointerDown (PointerEventData eventData)
	{
		Debug.Log ( (gameObject.transform.parent.GetChild (0)) +" " + TilesManager.target);
		if (invalidClick) {
			return;
		}
		
		if ( gameObject == TilesManager.target) {
			ScoreManager.Instance.IncreaseScore ();
			DifficultyManager.Instance.UpgradeSpeed ();
			targetCell = cell;
			HitManager.Instance.SetPosition (transform.position, (int) cell.y);
			AnimationManager.Instance.SetStick (transform.position, (int) cell.y);
			// The column squashes and the row (tile, column, side, row) fades.
			TilesManager.Instance.DeActiveRow (transform.parent.gameObject, transform.parent.parent.parent.GetComponent<RowManager> (), false);
			
			// The cast applies before the modulo, so cell.x of 18 gives 20 % 20 = 0.
			int x = (int) (cell.x + 2) % 20;
			ColorManager.Instance.SetStartColor (x);
		}
		else if ( cell.y == TilesManager.bonusTilesIdentifier)
		{
			// The burst takes the colour of the last hit target in targetCell, not this tile's
			// colour.
			BonusManager.Instance.SetPosition (gameObject.transform.position, (int) targetCell.y);
			ScreenManager.Instance.ClearScreen ();
		}
		else if ( dontDie ) {
			DifficultyManager.Instance.UpgradeSpeed ();
			ScoreManager.Instance.IncreaseScore ();
			
			int x = (int)(cell.x + 2) % 20;
			ColorManager.Instance.SetStartColor (x);
		}
		else 
		{
			Debug.Log("wrong");
			TilesManager.Instance.MoveUp (200.0f);
		}
	}
}
