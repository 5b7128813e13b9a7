/*
 * Highlights the button of the current language by swapping the sprite on each button's "BG"
 * child. ChangeLanguage uses the pressed button's name as the language key and refreshes the
 * title. Each button needs a "BG" child with an Image, or Find returns null and the sprite
 * assignment throws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start also runs in the editor, so the highlight shows while editing.
/// </summary>
[ExecuteInEditMode]
public class LanguagePage : MonoBehaviour {
	public GameObject parent;
	public Text languageTitle;
	public Sprite selectedLanguageButtonSprite;
	public Sprite deselectedLanguageButtonSprite;
	public GameObject[] buttons;
	
	void Start () {
		SelectAndDeselect(Localize.currentLanguage);
	}
	
	/// <summary>
	/// The button object's name must equal a language key known to Localize.
	/// </summary>
	public void ChangeLanguage(GameObject g) {
		Debug.Log("Changing language");
		Localize.Instance.ChangeLanguage(g.name);
		languageTitle.text = Localize.Instance.GetTextValue("language");
		SelectAndDeselect(g);
	}
	
	private void SelectAndDeselect(GameObject selectedButton) {
		for (int i = 0; i < buttons.Length; i++) {
			GameObject g = buttons[i];
			if (selectedButton == g) {
				Image img = g.transform.Find("BG").gameObject.GetComponent<Image>();
				img.sprite = selectedLanguageButtonSprite;
			} else {
				Image img = g.transform.Find("BG").gameObject.GetComponent<Image>();
				img.sprite = deselectedLanguageButtonSprite;
			}			
		}
	}
	
	/// <summary>
	/// Matches by name, so Localize.currentLanguage must equal one button's name; if none match,
	/// all buttons show as deselected.
	/// </summary>
	private void SelectAndDeselect(string selectedButtonName) {
		for (int i = 0; i < buttons.Length; i++) {
			GameObject g = buttons[i];
			if (selectedButtonName == g.name) {
				Image img = g.transform.Find("BG").gameObject.GetComponent<Image>();
				img.sprite = selectedLanguageButtonSprite;
			} else {
				Image img = g.transform.Find("BG").gameObject.GetComponent<Image>();
				img.sprite = deselectedLanguageButtonSprite;
			}			
		}
	}
}
