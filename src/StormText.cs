using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour-change text that ColorChangeControler pools: shown at a row in its target colour,
/// then after a second back to the pool, inactive.
/// </summary>
public class StormText : MonoBehaviour
{
	public Text text;

	public void SetPosition (GameObject row, int targetColor)
	{
		transform.position = row.transform.position;
		text.color = ColorBank.Instance.colors [targetColor];
	}

	void OnEnable ()
	{
		Invoke ("Hide", 1f);
	}

	void OnDisable ()
	{
		CancelInvoke ();
	}

	void Hide ()
	{
		gameObject.SetActive (false);
	}
}
