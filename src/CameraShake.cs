/*
 * Shakes a camera transform around a saved local position for a set time, then puts it back.
 * ShakeCamera records the rest position and arms the shake. Update then moves the camera by a
 * random offset in the XY plane each frame while the timer runs, shrinking the offset radius by a
 * fixed step each frame.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake Instance; 
	public  Transform camTransform;
	float shakeDuration;
	[SerializeField]
	float shakeAmount = 0.7f;
	[SerializeField]
	float decreaseFactor = 1.0f;
	Vector3 originalPos;
	bool canShake;
	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			Vector3 pos = Random.insideUnitSphere * shakeAmount;
			pos.z = 0;
			camTransform.localPosition = originalPos + pos;
			shakeDuration -= Time.deltaTime;
			shakeAmount -= decreaseFactor;
		}
		else if(canShake)
		{
			// canShake makes this reset run only once after a shake ends, so between shakes Update
			// leaves the camera alone.
			canShake = false;
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		
		}
	}

	public void ShakeCamera(float amount,float delay,float decay)
	{
		canShake = true;
		originalPos = camTransform.localPosition;
		shakeDuration = delay;
		shakeAmount = amount;
		decreaseFactor = decay;
	}
}
