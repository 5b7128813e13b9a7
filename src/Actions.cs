/*
 * Both coroutines ease a value from where it starts to a goal over duration seconds of
 * TimeScaleIndependentUpdate time, one step a frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.LowLevel
{
	/// <summary>
	/// Coroutines that ease a value in real time (TimeScaleIndependentUpdate.deltaTime), so they run
	/// while the game is paused.
	/// </summary>
	public static class Actions
	{
		public static IEnumerator FadeTo (Image image, float alpha, float duration)
		{
			float start = image.color.a;
			// With duration 0.5 and 0.1-second frames, t runs 0, 0.2 … 0.8, which makes five
			// frames that each stay below 1, so the exact goal is set after the loop.
			for (float t = 0f; t < 1f; t += TimeScaleIndependentUpdate.deltaTime / duration) {
				image.color = new Color (image.color.r, image.color.g, image.color.b, Mathf.Lerp (start, alpha, t));
				yield return null;
			}
			image.color = new Color (image.color.r, image.color.g, image.color.b, alpha);
		}

		public static IEnumerator ZoomTo (GameObject target, Vector3 scale, float duration)
		{
			Vector3 start = target.transform.localScale;
			for (float t = 0f; t < 1f; t += TimeScaleIndependentUpdate.deltaTime / duration) {
				target.transform.localScale = Vector3.Lerp (start, scale, t);
				yield return null;
			}
			target.transform.localScale = scale;
		}
	}
}
