/*
 * Pools instances of one prefab under a parent. The constructor creates the requested number
 * inactive, and Get hands out the first inactive one or grows the pool by one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectRecycler
{
	int totalObject;
	List<GameObject> objectLists;
	GameObject objectToRecycle;
	GameObject parentObject;

	public ObjectRecycler (GameObject parentObject, GameObject objectToRecycle, int totalObject)
	{
		this.objectLists = new List<GameObject> (totalObject);
		this.objectToRecycle = objectToRecycle;
		this.parentObject = parentObject;

		for (int i = 0; i < totalObject; i++) {
			GameObject newObject = GameObject.Instantiate (objectToRecycle);
			// Passing true keeps the world position the object had when it was instantiated.
			newObject.transform.SetParent (parentObject.transform, true);
			newObject.SetActive (false);
			objectLists.Add (newObject);
		}
	}

	/// <summary>
	/// An object counts as free while it is inactive; one found in the pool is returned still
	/// inactive, while a newly created one is activated here.
	/// </summary>
	public GameObject Get {
		get {
			GameObject firstDisabledMember = null;
			for (int i = 0; i < objectLists.Count; i++) {
				if (!objectLists [i].activeSelf) {
					firstDisabledMember = objectLists [i];
					break;
				}
			}
			if (firstDisabledMember == null) {
				firstDisabledMember = GameObject.Instantiate (objectToRecycle);
				firstDisabledMember.transform.SetParent (parentObject.transform, true);
				objectLists.Add (firstDisabledMember);
				firstDisabledMember.SetActive (true);
			}
			return firstDisabledMember;
		}
	}

	public List<GameObject> ObjectList {
		get {
			return objectLists;
		}
	}

	public int Count {
		get {
			return objectLists.Count;
		}
	}

	/// <summary>
	/// Sets every pooled object alike, so passing false makes all of them available to Get again.
	/// </summary>
	public void SetActive (bool b)
	{
		for (int i = 0; i < objectLists.Count; i++) {
			objectLists [i].SetActive (b);
		}
	}
}
