/*
 * Shows one promoted game's image and, when the EventSystem reports a click on it, opens the
 * stored link; with an empty link the click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MoreGameUiItem : MonoBehaviour,IPointerClickHandler {

    [SerializeField]
    private RawImage image;

    [SerializeField]
    private string url;

    public void SetInfo(Texture2D texture2D, string url)
    {
        this.url = url;
        image.texture = texture2D;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }

}
