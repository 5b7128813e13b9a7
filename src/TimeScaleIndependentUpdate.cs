using UnityEngine;

namespace Assets.Scripts.LowLevel
{
	/// <summary>
	/// Base of scripts that animate while the game is paused: deltaTime is the real time between
	/// two Updates, whatever Time.timeScale is.
	/// </summary>
	public class TimeScaleIndependentUpdate : MonoBehaviour
	{
		public static float deltaTime;
		private float lastRealtime = -1;

		protected virtual void Update ()
		{
			float now = Time.realtimeSinceStartup;
			deltaTime = lastRealtime < 0 ? 0 : now - lastRealtime;
			lastRealtime = now;
		}
	}
}
