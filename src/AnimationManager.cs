/*
 * Spawns a stick effect beside a tapped tile, drawing from one pool for tiles left of x = 0 and
 * another for the rest.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
	public static AnimationManager Instance;

	public GameObject parent;
	public GameObject prefab1, prefab2;

	ObjectRecycler objRecycler1;
	ObjectRecycler objRecycler2;


	private void Start ()
	{
		if (Instance == null) {
			Instance = this;
		}
		// Each pool starts with one object and grows by one whenever none is inactive.
		objRecycler1 = new ObjectRecycler (parent, prefab1, 1);
		objRecycler2 = new ObjectRecycler (parent, prefab2, 1);
	}

	public void SetStick (Vector2 pos, int colorIndex)
	{
		// Every stick sits 1.1 above the tile; left tiles move 0.9 further left and use prefab2,
		// and others move 0.7 right and use prefab1, so a tile at (-2, 0) gets (-2.9, 1.1).
		pos.y += 1.1f;
		if (pos.x < 0) {
			pos.x -= 0.9f;
			GameObject myObj = objRecycler2.Get;
			myObj.transform.localScale = Vector3.one;
			myObj.GetComponent <StickManager> ().SetInitPosition (pos);
		} 
		else
        {
			pos.x += 0.7f;
			GameObject myObj = objRecycler1.Get;
			myObj.transform.localScale = Vector3.one;
			myObj.GetComponent <StickManager> ().SetInitPosition (pos);
		}
    }
}
