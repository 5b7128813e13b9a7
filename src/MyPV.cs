/*
 * Holds one shared static colour, opaque white.
 */
using UnityEngine;

public class MyPV : MonoBehaviour
{
	public static Color myColor = new Color (1, 1, 1, 1);
}
