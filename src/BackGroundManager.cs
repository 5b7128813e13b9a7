/*
 * Scrolls the attached UI rect downward every frame, starting at 580 units per second and slowing
 * by 3 per second until the speed reaches 420.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackGroundManager : MonoBehaviour
{
	public static BackGroundManager Instance;

	RectTransform rect;
	Vector2 pos;
	public static float speed = 580;

	private void Start ()
	{
        // speed is static, so it is set again here on each Start.
        speed = 580;
		if (Instance == null) {
			Instance = this;
		}
		rect = GetComponent <RectTransform> ();
    }

	private void Update()
    {
		Debug.Log (rect.anchoredPosition.y);
        if (speed > 420 && speed>0)
        {
            speed -= 3 * Time.deltaTime;
        }
		pos.y = rect.anchoredPosition.y - speed * Time.deltaTime;
		rect.anchoredPosition = pos;
	}
}
