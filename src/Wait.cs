/*
 * Caches WaitForSeconds objects as public static fields for coroutines to yield: delays of 0.1 to
 * 0.9 seconds in tenths, and 1 to 5 whole seconds.
 */
using UnityEngine;
public class Wait : MonoBehaviour
{
	#region WaitForSeconds
	/// <summary>
	/// These fields are not readonly, so reassigning one changes the delay for every coroutine that
	/// yields it; each waits in scaled time.
	/// </summary>
	public static WaitForSeconds WAIT_FOR_POINT_ONE_SECOND = new WaitForSeconds (0.1f);
	public static WaitForSeconds WAIT_FOR_POINT_TWO_SECOND = new WaitForSeconds (0.2f);
	public static WaitForSeconds WAIT_FOR_POINT_THREE_SECOND = new WaitForSeconds (0.3f);
	public static WaitForSeconds WAIT_FOR_POINT_FOUR_SECOND = new WaitForSeconds (0.4f);
	public static WaitForSeconds WAIT_FOR_POINT_FIVE_SECOND = new WaitForSeconds (0.5f);
	public static WaitForSeconds WAIT_FOR_POINT_SIX_SECOND = new WaitForSeconds (0.6f);
	public static WaitForSeconds WAIT_FOR_POINT_SEVEN_SECOND = new WaitForSeconds (0.7f);
	public static WaitForSeconds WAIT_FOR_POINT_EIGHT_SECOND = new WaitForSeconds (0.8f);
	public static WaitForSeconds WAIT_FOR_POINT_NINE_SECOND = new WaitForSeconds (0.9f);
	public static WaitForSeconds WAIT_FOR_ONE_SECOND = new WaitForSeconds (1f);
	public static WaitForSeconds WAIT_FOR_TWO_SECOND = new WaitForSeconds (2f);
	public static WaitForSeconds WAIT_FOR_THREE_SECOND = new WaitForSeconds (3f);
	public static WaitForSeconds WAIT_FOR_FOUR_SECOND = new WaitForSeconds (4f);
	public static WaitForSeconds WAIT_FOR_FIVE_SECOND = new WaitForSeconds (5f);
	#endregion
}
