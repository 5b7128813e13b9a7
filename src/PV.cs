/*
 * Caches shared Vector3, Vector2 and WaitForSeconds values in static fields, so callers such as
 * ContextMenu reuse one instance.
 */
using UnityEngine;

public class PV : MonoBehaviour
{
	#region VECTOR
	/// <summary>
	/// None of these fields is readonly, so assigning one changes the value for every caller.
	/// </summary>
	public static Vector3 V_0_M90_0 = new Vector3 (0, -90, 0);
	public static Vector3 V_P5 = new Vector3 (0, 0.5f, 0);
	public static Vector3 V_M1 = new Vector3 (-1, 0, 0);
	public static Vector3 V_0_0_M1 = new Vector3 (0, 0, -1);
	public static Vector3 V_1 = new Vector3 (1, 0, 0);
	public static Vector3 V_0_0_1 = new Vector3 (0, 0, 1);
	public static Vector3 V_0_1_1 = new Vector3 (0, 1, 1);
	public static Vector3 V_1_1_1 = new Vector3 (1, 1, 1);
	public static Vector3 V_2_2_2 = new Vector3 (2, 2, 2);
	public static Vector3 V_3_3_3 = new Vector3 (3, 3, 3);
	public static Vector3 V_0_0_P5 = new Vector3 (0, 0, 0.5f);
	public static Vector3 V_0_0_NP5 = new Vector3 (0, 0, -0.5f);
	public static Vector3 V_7P12_P6_M6P42 = new Vector3 (-7.12f, 0.576f, -6.42f);
	public static Vector3 V_7P5_1P1_M6P09 = new Vector3 (-7.5f, 1.1f, -6.09f);
	public static Vector3 VECTOR_1_P3 = new Vector3 (1.3f, 1.3f, 1.3f);
	#endregion
	#region WAIT
	/// <summary>
	/// Each WaitForSeconds only holds a duration and waits in scaled time, so one instance can be
	/// yielded by many coroutines.
	/// </summary>
	public static WaitForSeconds P2 = new WaitForSeconds (0.2f);
	public static WaitForSeconds P5 = new WaitForSeconds (0.5f);
	public static WaitForSeconds S1 = new WaitForSeconds (1.0f);
	public static WaitForSeconds p1 = new WaitForSeconds (0.1f);
	public static WaitForSeconds p02 = new WaitForSeconds (0.02f);
	public static WaitForSeconds p03 = new WaitForSeconds (0.03f);
	public static WaitForSeconds p001 = new WaitForSeconds (0.001f);
	public static WaitForSeconds S2 = new WaitForSeconds (2.0f);
	#endregion
	public static Vector2 v2_P2_1 = new Vector2 (0.2f, 1);
}
