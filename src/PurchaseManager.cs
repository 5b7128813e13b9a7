using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that lasts across scenes. It spawns the ball effect of the last chosen character and
/// sets shop items locked or unlocked from IStore purchases.
/// </summary>
public class PurchaseManager : MonoBehaviour {
    private const string ITEM_HOLDER_NAME = "UICharacterItemHolder";
    private const string LAST_PLAYER_TAG = "p_LastPlayer";
    private const string BALANCE_TAG = "Balance";
    public static PurchaseManager Instance;
    List<int> randomCharacterUniquelist = new List<int>();
    public Sprite selectedSprite;
    public Sprite deselectedSprite;
    public GameObject[] itemPrefabs;
    public GameObject[] currentItems;
    public GameObject currentActiveItem;
    GameObject balanceInfoParent;
    GameObject itemHolder;
    GameObject balanceInfo;
    
    private GameObject removeAd;

    void Awake() {
        // The first instance is kept for the whole session. Any later copy destroys itself, so
        // Instance always refers to the one that survived.
        if (Instance == null) {
            DontDestroyOnLoad (gameObject);
            Instance = this;
        } else {
            Destroy (gameObject);
        }
    }
    
    void Start () {
        GetItem ();
    }
    
    /// <summary>
    /// Runs on the surviving instance after every scene load. Home respawns the character
    /// effect, and the "Purchase" scene refreshes the balance and items.
    /// </summary>
    void OnLevelWasLoaded () {
        if (Application.loadedLevel == (int)Navigation.LEVEL.HOME) {
            GetItem ();
        }
        
        if (Application.loadedLevelName == "Purchase") {
            GetBalance ();
            LoadItems ();
        }
    }

    /* NOTES: Use this method as refernece to hide something related to
    Remove Add. ie. remove banner. You can also hide the remove ad button.
    */
    
    public void CheckToHideRemoveAd () {
        // Searches only while no reference is held, so after the button is hidden later calls do
        // nothing. If "RemoveAd" is not in the scene, the search repeats on the next call.
        if (removeAd == null) {
            if (IStore.IsPurchased (IStoreIDS.REMOVE_AD) == true) {
                removeAd = GameObject.Find ("RemoveAd");
                if (removeAd != null) {
                    removeAd.SetActive (false);
                }
            }
        }
    }

    public void CheckItems () {
        if (Application.loadedLevelName == "Purchase") {
            for (int i = 0; i < itemPrefabs.Length; i++) {
                PlayerInfo playerInfo = itemPrefabs [i].GetComponent<PlayerInfo> ();
                // Each item is locked before it is checked. This resets its sprite and overlays,
                // so it shows only the current purchase state.
                Lock (playerInfo);

                if (IStore.IsPurchased (itemPrefabs [i].name) == true) {
                    Unlock (playerInfo);
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the scene's item holder with one item a character, named as its prefab (its IStore
    /// id); CheckItems sets the prefabs locked or unlocked first, so the items show it.
    /// </summary>
    public void LoadItems () {
        CheckItems ();
        itemHolder = GameObject.Find (ITEM_HOLDER_NAME);
        currentItems = new GameObject[itemPrefabs.Length];
        for (int i = 0; i < itemPrefabs.Length; i++) {
            GameObject item = Instantiate (itemPrefabs [i]);
            item.name = itemPrefabs [i].name;
            item.transform.SetParent (itemHolder.transform, false);
            item.transform.localScale = PV.V_1_1_1;
            currentItems [i] = item;
        }
    }

    private void GetItem () {
        for (int i = 0; i < itemPrefabs.Length; i++) {
            GameObject item = itemPrefabs[i];
            // GetLastPlayerName never returns empty while the first prefab has a name. If the
            // saved name matches no prefab, nothing spawns and currentActiveItem keeps its old
            // value.
            if (GetLastPlayerName() == string.Empty) {
                Spawn (itemPrefabs [i]);
                break;
            }
            if (item.name == GetLastPlayerName()) {
                Spawn(item);
                break;
            }
        }
    }
    
    void Spawn (GameObject item) {
        currentActiveItem = item;
        PlayerInfo info = currentActiveItem.GetComponent<PlayerInfo> ();
        SpawnBallEffect(info);
    }

    private void SpawnBallEffect (PlayerInfo info) {
        // Created without a parent, so the zeroed local transform puts the effect at the world
        // origin.
        GameObject goBallEffect = Instantiate (info.ballEffect);
        goBallEffect.transform.localPosition = Vector3.zero;
        goBallEffect.transform.localRotation = Quaternion.Euler (Vector3.zero);
        goBallEffect.transform.localScale = PV.V_1_1_1;
    }

    /// <summary>
    /// Shows the coin balance on the Text of the "Holder" child of the scene's "Balance" object.
    /// </summary>
    public void GetBalance () {
        balanceInfoParent = GameObject.Find (BALANCE_TAG);
        balanceInfo = balanceInfoParent.transform.Find ("Holder").gameObject;
        balanceInfo.GetComponent<Text> ().text = IStore.GetBalance ("vc").ToString ();
    }
    
    public void UpdateBalance () {
        if (Application.loadedLevel == (int)Navigation.LEVEL.HOME) {
            
        } else if (Application.loadedLevelName == "Purchase") {
            GetBalance();
        }
    }
    
    private void SaveLastPlayerName(PlayerInfo playerInfo) {
        PlayerPrefs.SetString(LAST_PLAYER_TAG, playerInfo.gameObject.name);
    }
    
    /// <summary>
    /// With no saved value, the first prefab's name is stored and returned. This needs itemPrefabs
    /// to have at least one entry.
    /// </summary>
    private string GetLastPlayerName() {
        if (PlayerPrefs.GetString(LAST_PLAYER_TAG) == string.Empty)
        {
            PlayerPrefs.SetString(LAST_PLAYER_TAG, itemPrefabs[0].gameObject.name);
        }
        return PlayerPrefs.GetString(LAST_PLAYER_TAG);
    }

    public void Select (PlayerInfo info) {
        if (IStore.IsPurchased (info.gameObject.name) == true) {
            info.bg.sprite = selectedSprite;
            Unlock (info);
            SaveLastPlayerName(info);
        } else {
            // The price checked is a fixed 100 "vc" for every character. The prefab name is the
            // purchase id.
            if (IStore.GetBalance ("vc") >= 100) {
                IStore.Buy (info.gameObject.name);
                UpdateBalance ();
                info.bg.sprite = selectedSprite;
                Unlock(info);
                SaveLastPlayerName(info);
                
                SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
            } else {
                SoundManager.Instance.PlaySound(SoundManager.Instance.notEnoughRuby);
                
                // Needs balanceInfoParent to have a child "Holder" with an Animator.
                balanceInfoParent.transform.Find("Holder").gameObject.GetComponent <Animator>().SetTrigger("isTrigger");
            }
        }
    }

    public void DeselectAll () {
        for (int i = 0; i < currentItems.Length; i++) {
            GameObject g = currentItems [i];
            g.GetComponent<PlayerInfo> ().bg.sprite = deselectedSprite;
        }
    }

    /// <summary>
    /// Buys a random character that is not purchased yet, through IStore, and returns its prefab.
    /// </summary>
    public GameObject UnlockRandomCharacter () {
        randomCharacterUniquelist.Clear ();
        for (int i = 0; i < itemPrefabs.Length; i++) {
            if (IStore.IsPurchased (itemPrefabs [i].name) == false) {
                randomCharacterUniquelist.Add (i);
            }
        }
        GameObject character = itemPrefabs [randomCharacterUniquelist [Random.Range (0, randomCharacterUniquelist.Count)]];
        IStore.Buy (character.name);
        return character;
    }

    /// <summary>
    /// True while any prefab is unpurchased. An empty array gives false.
    /// </summary>
    public bool IsCharactersAvailable () {
        for (int i = 0; i < itemPrefabs.Length; i++) {
            GameObject characterGameObject = itemPrefabs [i];
            if (IStore.IsPurchased (characterGameObject.name) == false) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Lock and Unlock both keep the character image visible. They differ in the locker and price
    /// overlays, and Lock also resets the background.
    /// </summary>
    private void Unlock (PlayerInfo info) {
        info.locker.SetActive (false);
        info.price.SetActive (false);
        info.characterImage.gameObject.SetActive (true);
    }

    private void Lock (PlayerInfo info) {
        info.bg.sprite = deselectedSprite;
        info.locker.SetActive (true);
        info.price.SetActive (true);
        info.characterImage.gameObject.SetActive (true);
    }
}
