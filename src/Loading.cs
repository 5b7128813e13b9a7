/*
 * Spins the object about its local z axis at 100 degrees per second.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	void Update () {
		transform.Rotate(Vector3.forward * 100 * Time.deltaTime, Space.Self);
	}
}
