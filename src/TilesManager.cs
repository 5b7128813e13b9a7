/*
 * Scrolls a block of rows down at the shared speed and, past y -44, wraps it above its partner
 * view and recolors it through ColorManager, so the two views leapfrog. MoveUp halts scrolling for
 * a missed row. DeActiveRow removes a tapped row from ScreenManager and plays the power effect at
 * once, or plays a squash animation first. Scrolling pauses while FeaturedAdUi.isOpen is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TilesManager : MonoBehaviour {
    public Image[] border;
    public static int maxColumnSize = 2;
    public static float speed = 0.0f;
    public static bool isDeactiveRow = false;
    public GameObject otherview;
    public static GameObject target;
    public static TilesManager Instance;
    public static int bonusTilesIdentifier = 7;
    public static float offset = 25;
    private Vector2 pos;
    public static bool moveUp = false;
    private Vector3 scaleVector=new Vector3(1,0.7f,1);

    IEnumerator fade1Coroutine, fade2Coroutine,zooming2Coroutine;

    void Start()
    {
        moveUp = false;
        if(Instance==null)
            Instance = this;
        // x stays fixed at the partner's x; Update changes only pos.y.
        pos = new Vector2(otherview.transform.position.x, offset);
        
    }

    void Update()
    {
        if (FeaturedAdUi.isOpen)
            return;
        
        if (gameObject.transform.position.y < -44) {
            // Placing the block offset units above the partner keeps the views stacked; speed is
            // per second, scaled by deltaTime.
            pos.y = otherview.transform.position.y + offset - speed * Time.deltaTime;
            if (gameObject.layer == 8)
                pos.y = otherview.transform.position.y + offset - speed * Time.deltaTime;

            gameObject.transform.position = pos;
            ColorManager.Instance.SetColor(gameObject);
            

        } else {
            if (!moveUp) {
                pos.y = gameObject.transform.position.y - speed * Time.deltaTime;
                gameObject.transform.position = pos;
            } 
        }
    }

    public void MoveUp(float targetUpAmmount)
    {
		// The static moveUp flag stops the downward step in every instance's Update, while
		// wrapping still runs.
		ClickListner.invalidClick=true;
        moveUp = true;
		speed = 0;
		ScreenManager.Instance.ToMuchDown();
    }
		


    public void DeActiveRow(GameObject rowObject, RowManager rowManager,bool power)
    {
        TilesManager.isDeactiveRow = true;
        if (power)
        {
            rowManager = rowObject.GetComponent<RowManager>();
			rowManager.StartEffect(true);
			ScreenManager.Instance.Delete(rowObject);
        }
        if (!power)
        {
            rowManager.rowChecked = true;

            // The row is marked checked first so RowManager's miss check skips it during the
            // animation.
            StartCoroutine(HitAnim(rowObject, rowManager, scaleVector));
            rowObject=rowObject.transform.parent.gameObject;
            ScreenManager.Instance.Delete(rowManager.gameObject);
        }
    }

    


    IEnumerator HitAnim(GameObject cell,RowManager rowManager, Vector3 target)
    {
		float time = 0.2f;
        for (float t = 0; t <= time; t += Time.deltaTime)
        {
            // Vector3.Lerp clamps to 1, so with the factor 10 the scale reaches target after a
            // tenth of the time, for example 0.02 s of 0.2 s, and holds.
            float percentage = t / time*10;
            cell.transform.localScale = Vector3.Lerp(cell.transform.localScale, target, percentage);
            yield return null;
        }
        cell.transform.localScale = target;
		target= Vector3.one;
		time = 0.15f;
		for (float t = 0; t <= time; t += Time.deltaTime)
		{
			float percentage = t / time*10;
			cell.transform.localScale = Vector3.Lerp(cell.transform.localScale, target, percentage);
			yield return null;
		}
		cell.transform.localScale = target;
		// Fade and shrink start only after the squash to 0.7 height and back to full size
		// completes.
		rowManager.  StartEffect(false);
    }
		

    public static void ResetSpeed()
    {
        speed = 0;
    }


}
