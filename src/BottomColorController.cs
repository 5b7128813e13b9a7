using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour line near the bottom of the game screen, at this object's height: a row passing it
/// gives the bottom its target colour, and where the colour changes the colour-change text shows
/// at that row.
/// </summary>
public class BottomColorController : MonoBehaviour
{
	public static BottomColorController Instance;
	public static float colorChangePosition;
	public Image bottom;

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
		colorChangePosition = transform.position.y;
	}

	public void ChangeBottomColor (int targetColor, GameObject row)
	{
		Color color = ColorBank.Instance.colors [targetColor];
		if (bottom.color != color) {
			bottom.color = color;
			ColorChangeControler.Instance.CreateColorchanger (row, targetColor);
		}
	}
}
