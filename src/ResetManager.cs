/*
 * Restores a row view to its default look. For each of ten slots it reactivates the slot, resets
 * the scale of its three children, and sets two images per child back to white. The first image
 * gets a partial alpha and the second a full alpha. The view's layout must match these fixed child
 * indices, or GetChild and GetComponent will fail.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetManager : MonoBehaviour
{
    public static void Reset(GameObject view)
    {
        // Slots are the odd-indexed children 1, 3, …, 19, so the view needs at least 20 children;
        // even-indexed children are left alone.
        for (int i = 0; i < 10; i++)
        {
            view.transform.GetChild((i * 2) + 1).gameObject.SetActive(true);
            // Scale is reset to PV.V_1_1_1 for each of the three children, 0, 1 and 2, of the
            // slot.
            view.transform.GetChild((i * 2) + 1).GetChild(0).localScale = PV.V_1_1_1;
            // Child 0 of each part gets white with alpha 0.5764706 and child 1 gets opaque white.
            // The same pair of colours repeats for all three parts.
            view.transform.GetChild((i * 2) + 1).GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5764706f);
            view.transform.GetChild((i * 2) + 1).GetChild(0).GetChild(1).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 1f);

            view.transform.GetChild((i * 2) + 1).GetChild(1).localScale = PV.V_1_1_1;
            view.transform.GetChild((i * 2) + 1).GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5764706f);
            view.transform.GetChild((i * 2) + 1).GetChild(1).GetChild(1).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 1f);

            view.transform.GetChild((i * 2) + 1).GetChild(2).localScale = PV.V_1_1_1;
            view.transform.GetChild((i * 2) + 1).GetChild(2).GetChild(0).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5764706f);
            view.transform.GetChild((i * 2) + 1).GetChild(2).GetChild(1).GetComponent<Image>().color = new Color(Color.white.r, Color.white.g, Color.white.b, 1f);

        }
    }
}
