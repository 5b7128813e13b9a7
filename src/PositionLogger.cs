/*
 * Logs the object's world position once at start; Update does nothing.
 */
using UnityEngine;

public class PositionLogger : MonoBehaviour
{
	private void Start ()
	{
		Debug.Log (transform.position);
    }
    private void Update()
    {
    }
}
