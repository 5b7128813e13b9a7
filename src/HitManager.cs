/*
 * Spawns pooled hit effects from an ObjectRecycler built in Start. Each one is placed a unit above
 * the given point at zero scale, then handed the color index through HitEffect.
 */
using UnityEngine;

public class HitManager : MonoBehaviour {

	public static HitManager Instance;
	public GameObject parent;
	public GameObject prefab;
	public ObjectRecycler objRecycler;

	void Start()
	{
		if(Instance==null)
			Instance = this;
		objRecycler = new ObjectRecycler(parent,prefab,1);
	}

	public void SetPosition(Vector2 pos,int colorIndex)
	{
		GameObject obj = objRecycler.Get;
		pos.y+=1;
		obj.transform.position = pos;
		obj.transform.localScale=Vector3.zero;
		obj.SetActive(true);
		obj.GetComponent<HitEffect>().StartEffect(colorIndex);
	}
		
}
