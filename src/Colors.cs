using UnityEngine;

namespace Assets.Scripts.LowLevel
{
	public static class Colors
	{
		/// <summary>
		/// The colour with its alpha given on the 0-255 scale, e.g. 220.
		/// </summary>
		public static Color Alpha (Color color, float alpha)
		{
			return new Color (color.r, color.g, color.b, alpha / 255f);
		}
	}
}
