/*
 * One character entry in the shop: its images, effect prefab, and lock markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour {

	public Image bg;
	public Image characterImage;
    public Material bodyMaterial;
    public GameObject ballEffect;
    public GameObject price, locker;
    
    /// <summary>
    /// Clearing every highlight first leaves only this entry selected.
    /// </summary>
    public void Select () {
        PurchaseManager.Instance.DeselectAll();
        PurchaseManager.Instance.Select(this);
    }
}
