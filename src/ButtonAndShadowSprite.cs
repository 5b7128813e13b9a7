/*
 * Serializable holder pairing a button and its shadow, each as Image and GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonAndShadowSprite {

 

	public Image shadowImg;
	public GameObject shadowObject;
	public Image buttonImg;
	public GameObject buttonObject;
}
