/*
 * When the object wakes, fills the holder with one clickable item per house ad that loaded. It
 * uses the downloaded set once HouseAd reports ready and the bundled preloaded set otherwise. Each
 * item is created from the prefab and given its texture and platform link.
 */
using UnityEngine;

public class MoreGamesUi : MonoBehaviour
{

    [SerializeField]
    private Transform holder;
    [SerializeField]
    private GameObject itemPrefab;

    void Awake()
    {
        InitItems();
    }

    private void InitItems()
    {
        if (HouseAd.isReady)
        {
            for (int i = 0; i < HouseAd.GetTotalPerfectHouseAd(); i++)
            {
                CreateItem(HouseAd.GetPerfectHouseAd(i).texture, HouseAd.GetPerfectHouseAd(i).GetPlatformBasedUrl());
            }
        }
        else
        {
            for (int i = 0; i < HouseAd.totalPerfectPreloadedHouseAd; i++)
            {
                CreateItem(HouseAd.GetPreloadedPerfectHouseAd(i).texture, HouseAd.GetPreloadedPerfectHouseAd(i).GetPlatformBasedUrl());
            }
        }
    }

    private void CreateItem(Texture2D texture,string url)
    {
        GameObject go = Instantiate(itemPrefab);
        go.transform.SetParent(holder);
        // SetParent keeps world scale by default, so the local scale is reset to one to keep the
        // prefab's size.
        go.transform.localScale = Vector3.one;
        MoreGameUiItem moreGameUiItem = go.GetComponent<MoreGameUiItem>();
        moreGameUiItem.SetInfo(texture, url);
    }
    

}
