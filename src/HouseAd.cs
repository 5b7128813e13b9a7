/*
 * Fetches a remote list of cross-promoted games after a configurable delay, downloads each game's
 * banner and optional featured image, caches them as PNG files under the persistent data folder,
 * and exposes the results through static getters on the one scene instance. Initialize schedules
 * StartHouseAd, which requests the JSON for buildId. On success, LoadHouseAdInfo walks the games
 * array and compares each game's update time with the one stored in PlayerPrefs to choose between
 * downloading and reading the cache. The load helpers fill the houseAds entries and the success
 * counts; entries that are not broken are then copied into the perfect arrays, and isReady becomes
 * true. A JSON file and images bundled in Resources form a preloaded set that is built lazily on
 * first access, and GetRandomFeaturedAd picks a featured entry while avoiding the last one shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SimpleJSON;
using UnityEngine;

public sealed class HouseAd : MonoBehaviour
{


    private enum HouseAdType
    {
        HouseAd,
        FeaturedAd
    } 
    
    /// <summary>
    /// Indexes into the root JSON array: element 0 is the success flag and element 1 is the games
    /// array.
    /// </summary>
    private const int SUCCESS = 0;
    private const int GAMES = 1;

    /// <summary>
    /// Positions of the fields inside each game's array; every JSON getter near the end of the
    /// class reads root[GAMES][i][one of these].
    /// </summary>
    private const int BUILD_ID = 0;
    private const int IOS_URL = 1;
    private const int ANDROID_URL = 2;
    private const int HOUSEAD_IMAGE_URL = 3;
    private const int FEATURED_IMAGE_URL = 4;
    private const int FEATURED = 5;
    private const int UPDATED = 6;

    /// <summary>
    /// Appended to the persistent data path; banners are saved there as buildId.png and featured
    /// images as buildId_featured.png.
    /// </summary>
    private const string HOUSE_AD_DIRECTORY = "/Msi/HouseAd/HouseAd/DownloadedImages/";
    private const string HOUSE_AD_SAYS = "HOUSE AD SAYS : ";
    private const string JSON_REQUEST_URL = "http://mygames.example/api?buildId=";
    /// <summary>
    /// PlayerPrefs key that stores the updated epoch of the last featured ad chosen, not an array
    /// position.
    /// </summary>
    private const string LAST_SHOWED_FEATURED_AD_STRING = "last_showed_ad_index";
    private const string FEATURED_STRING = "_featured";
    /// <summary>
    /// PlayerPrefs key that counts successful remote loads across sessions.
    /// </summary>
    private const string HOUSE_AD_LOADED_COUNTER = "house_ad_loaded_counter";

    [SerializeField]
    private string buildId;
    [SerializeField]
    private bool debug;

    [SerializeField][Tooltip("Start download house ad after this delay (time in seconds).")]
    private float delay = 120;  

    /// <summary>
    /// houseAds keeps every game in JSON order; the other two arrays keep only entries whose banner
    /// loaded, and the last one also requires a loaded featured image.
    /// </summary>
    HouseAdInfo[] houseAds;
    HouseAdInfo[] perfectHouseAds;
    HouseAdInfo[] allPerfectFeaturedAdInfo;

    private string persistentPath;

    private bool isReadyHouseAd;

    /// <summary>
    /// Success counts that the load helpers increment; LoadHouseAdInfo uses them to size the
    /// perfect arrays.
    /// </summary>
    private int totalHouseAd;
    private int totalPerfectHouseAd;
    private int totalPerfectFeaturedAd;

    private int _houseAdLoadedCounter;

    private bool isRemoteJsonLoaded;

    public static event Action<bool, string> OnJsonRequestComplete;
    public static event Action OnHouseAdLoadComplete;
    public static event Action<string> OnDownloadingAd;

    private static string remoteJson;

    public const string PRELOADED_JSON_DIRECTORY_NAME = "PreloadedJson";
    public const string PRELOADED_JSON_FILE_NAME = "housead";
    public const string PRELOADED_JSON_FILE_EXTENTION = ".json";
    public const string PRELOADED_HOUSEAD_DIRECTORY_NAME = "PreloadedHouseAd";
    public const string PRELOADED_FEATUREDAD_DIRECTORY_NAME = "PreloadedFeaturedAd";

    /// <summary>
    /// Built once by LoadPreloadedHouseAds; a non-null preloadedHouseAds means the build has
    /// already run.
    /// </summary>
    HouseAdInfo[] preloadedHouseAds;
    HouseAdInfo[] preloadedPerfectHouseAds;
    HouseAdInfo[] preloadedPerfectFeaturedAds;

    private int totalPerfectPreloadedHouseAdInfo;
    private int totalPerfectPreloadedFeaturedAdInfo;

    /// <summary>
    /// Scratch list of featured candidates other than the last one shown, cleared before each use.
    /// </summary>
    private List<HouseAdInfo> randomFeaturedAds = new List<HouseAdInfo>();

    private const string LOAD_TYPE_KEY = "housead_loadfrom";

    /// <summary>
    /// One builder shared by every path. Each use first sets Length to 0, so a path must be turned
    /// into a string before the next reset.
    /// </summary>
    private StringBuilder tempPath = new StringBuilder();

    #region HouseAd API
    static HouseAd _self = null;

    public static string BuildId { get { return self.buildId; } set { self.buildId = value; } }
    public static int GetTotalHouseAd() { return self.totalHouseAd; }
    public static int GetTotalPerfectHouseAd() { return self.totalPerfectHouseAd; }
    public static int GetTotalPerfectFeaturedAd() { return self.totalPerfectFeaturedAd; }
    public static HouseAdInfo[] GetHouseAds() { return self.houseAds; }
    public static HouseAdInfo[] GetPerfectHouseAds() { return self.perfectHouseAds; }
    public static HouseAdInfo GetPerfectHouseAd(int index) { return self.perfectHouseAds[index]; }
    public static HouseAdInfo[] allPerfectFeaturedAd { get { return self.allPerfectFeaturedAdInfo; } }

    /// <summary>
    /// Each preloaded getter first calls LoadPreloadedHouseAds, which does the work on the first
    /// call and returns at once after that.
    /// </summary>
    public static HouseAdInfo[] GetPreloadedPerfectHouseAds() { self.LoadPreloadedHouseAds(); return self.preloadedPerfectHouseAds; }
    public static HouseAdInfo GetPreloadedPerfectHouseAd(int index) { self.LoadPreloadedHouseAds(); return self.preloadedPerfectHouseAds[index]; }
    public static HouseAdInfo[] allPerfectPreloadedFeaturedAd { get { self.LoadPreloadedHouseAds(); return self.preloadedPerfectFeaturedAds; } }
    public static int totalPerfectPreloadedFeaturedAd { get { self.LoadPreloadedHouseAds(); return self.totalPerfectPreloadedFeaturedAdInfo; } }
    public static int totalPerfectPreloadedHouseAd { get { self.LoadPreloadedHouseAds(); return self.totalPerfectPreloadedHouseAdInfo; } }

    public static bool isReady
    {
        get
        {
            if (self != null)
                return self.isReadyHouseAd;
            else
                return false;
        }
    }

    public static bool IsRemoteJsonLoaded { get { return self.isRemoteJsonLoaded; } }
    public static bool IsPreloadedJsonLoaded { get { return self.isRemoteJsonLoaded; } }

    public static string RemoteJson { get { return remoteJson; } }

    public static int houseAdLoadedCounter { get { return self._houseAdLoadedCounter; } }

    /// <summary>
    /// Finds the instance lazily with FindObjectOfType and caches it; apart from isReady and
    /// CheckDelayValue, the static members need a HouseAd in the scene.
    /// </summary>
    static HouseAd self
    {
        get
        {
            if (_self == null)
                _self = FindObjectOfType<HouseAd>();

            return _self;
        }
    }

    public static string GetVersion()
    {
        return "0.0.2";
    }
    #endregion

    #region Initialization
    HouseAd()
    {
    }

    public static void Initialize(bool externalStorageWritePermission = true)
    {
        // Invoke calls StartHouseAd by name after delay seconds; without write permission nothing
        // is scheduled and no remote load happens.
        if (externalStorageWritePermission)
            self.Invoke("StartHouseAd", self.delay);
    }

    void StartHouseAd()
    {
        if (!string.IsNullOrEmpty(buildId))
        {
            if (debug)
                Debug.Log("HOUSE AD : HOUSE AD READY FOR WORKING.");

            // The image directory is created before the request, so the save step later has a
            // persistentPath; the request URL is the base followed by buildId.
            persistentPath = GetOrCreateImageDirectory();

            StartCoroutine(LoadJsonFromRemote(JSON_REQUEST_URL + buildId, (success, json) =>
            {
                if(success)
                    StartCoroutine(LoadHouseAdInfo(json));

                if(debug)
                    Debug.Log("HOUSE AD : JSON LOAD COMPLETE. SUCCESS - " + success.ToString().ToUpper());
            }));
        }
        else
        {
            if (debug)
                Debug.Log("House Ad : buildId can not be empty.");
        }
    }

    IEnumerator LoadJsonFromRemote(string url, Action<bool, string> success)
    {
        WWW www = new WWW(url);
        yield return www;

        // Both branches update the static remoteJson and raise OnJsonRequestComplete before
        // calling the caller's callback, so event listeners hear the result first.
        if (string.IsNullOrEmpty(www.error))
        {
            remoteJson = www.text;
            isRemoteJsonLoaded = true;

            if (OnJsonRequestComplete != null)
                OnJsonRequestComplete(true, www.text);
            success(true, www.text);
        }
        else
        {
            remoteJson = null;
            isRemoteJsonLoaded = false;

            if (OnJsonRequestComplete != null)
                OnJsonRequestComplete(false, null);
            success(false, null);
        }
    }

    IEnumerator LoadHouseAdInfo(string json)
    {
        JSONNode node = JSON.Parse(json);

        // When the success flag is false, nothing is built and isReady stays false, but
        // OnHouseAdLoadComplete is still raised below.
        bool success = node[SUCCESS].AsBool;

        if (success)
        {
            totalHouseAd = GetTotalHouseAd(node);
            houseAds = new HouseAdInfo[totalHouseAd];

            for (int i = 0; i < totalHouseAd; i++)
            {
                houseAds[i] = new HouseAdInfo();

                string buildId = GetBuildId(node, i);

                // PlayerPrefs keyed by buildId holds the epoch of the last banner that downloaded,
                // and a missing key reads as 0. Example: stored 100 and JSON 120 means download
                // again; stored 100 and JSON 100 means try the disk copy first.
                if (IsAdInfoUpdated(PlayerPrefs.GetInt(buildId), GetUpdateEpoch(node, i)))
                {
                    tempPath.Length = 0;
                    tempPath.Append(persistentPath).Append(buildId).Append(".png");

                    // Yielding the nested coroutine makes the loop wait, so images download one at
                    // a time in list order.
                    yield return LoadAdFromRemote(HouseAdType.HouseAd, GetHouseAdImageUrl(node, i), tempPath.ToString(), buildId, i, GetUpdateEpoch(node, i));

                    if (IsFeatured(node, i))
                    {
                        tempPath.Length = 0;
                        tempPath.Append(persistentPath).Append(buildId).Append(FEATURED_STRING).Append(".png");

                        // No epoch is passed here because the featured branch of LoadAdFromRemote
                        // never writes PlayerPrefs.
                        yield return LoadAdFromRemote(HouseAdType.FeaturedAd, GetFeaturedAdImageUrl(node, i), tempPath.ToString(), buildId, i);
                    }
                }
                else
                {
                    tempPath.Length = 0;
                    tempPath.Append(persistentPath).Append(buildId).Append(".png");

                    // A cached file that is missing, outside the image folder or not decodable
                    // falls back to a download.
                    if (!LoadAdFromDisc(HouseAdType.HouseAd, tempPath.ToString(), i))
                    {
                        yield return LoadAdFromRemote(HouseAdType.HouseAd, GetHouseAdImageUrl(node, i), tempPath.ToString(), buildId, i, GetUpdateEpoch(node, i));
                    }

                    if (IsFeatured(node, i))
                    {
                        tempPath.Length = 0;
                        tempPath.Append(persistentPath).Append(buildId).Append(FEATURED_STRING).Append(".png");

                        if (!LoadAdFromDisc(HouseAdType.FeaturedAd, tempPath.ToString(), i))
                        {                            
                            yield return LoadAdFromRemote(HouseAdType.FeaturedAd, GetFeaturedAdImageUrl(node, i), tempPath.ToString(), buildId, i);
                        }
                    }
                }

                // The store links and epoch are copied whatever happened to the images.
                houseAds[i].url.android = GetAndroidImageUrl(node, i);
                houseAds[i].url.ios = GetIosImageUrl(node, i);
                houseAds[i].updated = GetUpdateEpoch(node, i);

                if (i == totalHouseAd - 1)
                    break;
            }

            // isReady becomes true even if every image failed; broken entries are simply left out
            // of the perfect arrays.
            isReadyHouseAd = true;

            IncreaseHouseAdLoadCounter();

            perfectHouseAds = new HouseAdInfo[totalPerfectHouseAd];
            allPerfectFeaturedAdInfo = new HouseAdInfo[totalPerfectFeaturedAd];

            int _allPerfectHouseAdInfo = 0;
            int _allPerfectFeaturedAdInfo = 0;

            for (int i = 0; i < totalHouseAd; i++)
            {
                if (!houseAds[i].isBroken)
                {
                    perfectHouseAds[_allPerfectHouseAdInfo] = houseAds[i];
                    _allPerfectHouseAdInfo++;
                }

                // A featured entry also needs a working banner to be listed.
                if (!houseAds[i].isBroken && houseAds[i].featured)
                {
                    allPerfectFeaturedAdInfo[_allPerfectFeaturedAdInfo] = houseAds[i];
                    _allPerfectFeaturedAdInfo++;
                }
            }
        }
        else
        {
            isReadyHouseAd = false;
        }

        if (OnHouseAdLoadComplete != null)
            OnHouseAdLoadComplete();

        if (debug)
            Debug.Log("HOUSE AD : HOUSE AD LOAD COMPLETE");

        if(debug)
            Debug.Log("HOUSE AD : HOUSE READY " + isReadyHouseAd);
    }

    private bool IsAdInfoUpdated(int previousUpdateTime, int currentUpdateTime)
    {
        // The comparison is strict, so equal epochs count as unchanged.
        return currentUpdateTime > previousUpdateTime;
    }
    #endregion

    #region Remote-Local A/Q
    IEnumerator LoadAdFromRemote(HouseAdType type,  string remotePath, string storePath, string _buildId, int adIndex, int _updated = 0)
    {
        if (debug)
            Debug.Log("HOUSE AD : DOWNLOADING (" + _buildId.ToUpper() + ")");

        WWW www = new WWW(remotePath);

        if (OnDownloadingAd != null)
            OnDownloadingAd(_buildId);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            // A failed banner marks the whole entry broken. A failed featured image only clears
            // the featured flag and leaves the banner usable.
            if (type == HouseAdType.HouseAd)
            {
                houseAds[adIndex].texture = null;
                houseAds[adIndex].isBroken = true;
            }
            else if (type == HouseAdType.FeaturedAd)
            {        
                houseAds[adIndex].featuredAdInfo.texture = null;
                houseAds[adIndex].featuredAdInfo.isBroken = true;
                houseAds[adIndex].featured = false;
            }

            if (debug)
                Debug.Log("HOUSE AD : ERROR WHEN DOWNLOADING (" + _buildId.ToUpper() + ") | ERROR : " + www.error);
        }
        else
        {
            Texture2D texture = www.texture;

            if (type == HouseAdType.HouseAd)
            {
                totalPerfectHouseAd++;

                houseAds[adIndex].texture = texture;
                houseAds[adIndex].isBroken = false;
                houseAds[adIndex].loadedFromRemote = true;
                houseAds[adIndex].loadedFromDisc = false;

                // The epoch is recorded only after a banner downloads successfully, so a failed
                // banner is compared as outdated again on the next run.
                PlayerPrefs.SetInt(_buildId, _updated);
            }
            else if (type == HouseAdType.FeaturedAd)
            {
                // A featured image adds to the featured count only when its banner is not broken,
                // which matches the filter that later fills the featured array.
                if (!houseAds[adIndex].isBroken)
                    totalPerfectFeaturedAd++;

                houseAds[adIndex].featuredAdInfo.texture = texture;
                houseAds[adIndex].featuredAdInfo.texture.wrapMode = TextureWrapMode.Clamp;
                houseAds[adIndex].featuredAdInfo.isBroken = false;
                houseAds[adIndex].featured = true;
            }

            // Only paths that resolve inside the image directory are written. The old file is
            // removed first, and the texture is then encoded to PNG and saved.
            if (IsInsideImageDirectory(storePath))
            {
                DeleteFromDisc(storePath);
                SaveToDisc(storePath, texture);
            }

            if (debug)
                Debug.Log("HOUSE AD : DOWNLOADING COMPLETE (" + _buildId.ToUpper() + ")");
        }
    }

    bool LoadAdFromDisc(HouseAdType type, string path, int adIndex)
    {
        // Returns true only when the file lies inside the image directory, exists and decodes. The
        // 1x1 texture is a placeholder that LoadImage resizes to the image's real size.
        if (IsInsideImageDirectory(path) && File.Exists(path))
        {
            byte[] data = File.ReadAllBytes(path);

            Texture2D texture = new Texture2D(1, 1);
            bool decoded = texture.LoadImage(data);
            texture.wrapMode = TextureWrapMode.Clamp;

            // A false return makes the caller download the image, and a successful download marks
            // the entry as not broken again.
            if (!decoded)
            {
                if (type == HouseAdType.HouseAd)
                {                    
                    houseAds[adIndex].isBroken = true;
                }
                else if (type == HouseAdType.FeaturedAd)
                {
                    houseAds[adIndex].featuredAdInfo.texture = null;
                    houseAds[adIndex].featuredAdInfo.isBroken = true;
                    houseAds[adIndex].featured = false;
                }

                return false;
            }

            if (type == HouseAdType.HouseAd)
            {
                totalPerfectHouseAd++;

                houseAds[adIndex].texture = texture;
                houseAds[adIndex].isBroken = false;
                houseAds[adIndex].loadedFromRemote = false;
                houseAds[adIndex].loadedFromDisc = true;
            }
            else if (type == HouseAdType.FeaturedAd)
            {
                if (!houseAds[adIndex].isBroken)
                    totalPerfectFeaturedAd++;

                houseAds[adIndex].featuredAdInfo.texture = texture;
                houseAds[adIndex].featuredAdInfo.isBroken = false;
                houseAds[adIndex].featured = true;
            }
            return true;
        }

        return false;
    }
    #endregion

    public static void ShowFeaturedAdUi(int currentGameplayed = 0, bool skipSameGameplay = true, float loadDelay = 0)
    {
        FeaturedAdUi.Show(currentGameplayed, skipSameGameplay, loadDelay);
    }

    public static void LoadMoreGameScene()
    {

    }

    #region Analytics
    private void IncreaseHouseAdLoadCounter()
    {
        // Reads the stored count, adds one and writes it back, so the property gives the lifetime
        // total including this load.
        _houseAdLoadedCounter = PlayerPrefs.GetInt(HOUSE_AD_LOADED_COUNTER);
        _houseAdLoadedCounter++;
        PlayerPrefs.SetInt(HOUSE_AD_LOADED_COUNTER, _houseAdLoadedCounter);
    }
    #endregion

    public static bool GetRandomFeaturedAd(HouseAdInfo[] featuredAds, out HouseAdInfo featuredAdInfo, bool getLastOne = false)
    {
        // The out value is assigned first so that it is set even on the false return for an empty
        // array.
        featuredAdInfo = new HouseAdInfo();

        // With getLastOne the pick is uniform over all entries, and the saved last-shown value is
        // ignored.
        if(getLastOne && featuredAds.Length > 0)
        {
            featuredAdInfo = GetRandomFeaturedAdInternal(featuredAds);
            return true;
        }

        if (featuredAds.Length > 0)
        {
            if (PlayerPrefs.HasKey(LAST_SHOWED_FEATURED_AD_STRING) && !getLastOne)
            {
                // With exactly one candidate it is returned directly, and the saved last-shown
                // value is left unchanged.
                if (featuredAds.Length == 1)
                {
                    featuredAdInfo = featuredAds[0];
                    return true;
                }

                self.randomFeaturedAds.Clear();
                
                // Entries are matched by their updated value, so every entry sharing the saved
                // value is excluded. Example: values 10, 20 and 30 with 20 saved leave a pick
                // between 10 and 30.
                int lastShownUpdated = PlayerPrefs.GetInt(LAST_SHOWED_FEATURED_AD_STRING);

                for (int i = 0; i < featuredAds.Length; i++)
                {
                    if (featuredAds[i].updated != lastShownUpdated)
                    {
                        self.randomFeaturedAds.Add(featuredAds[i]);
                    }
                }
                featuredAdInfo = GetRandomFeaturedAdInternal(self.randomFeaturedAds);
            }
            else
            {
                featuredAdInfo = GetRandomFeaturedAdInternal(featuredAds);
            }
            return true;
        }
          
        return false;
    }

    public string LoadPreloadedJson()
    {
        // Resources.Load takes the path relative to a Resources folder and without a file
        // extension.
        var json = (TextAsset)Resources.Load(PRELOADED_JSON_DIRECTORY_NAME + "/" + PRELOADED_JSON_FILE_NAME);
        return json.text;
    }

    void LoadPreloadedHouseAds()
    {
        if (preloadedHouseAds != null)
            return;

        var json = LoadPreloadedJson();

        JSONNode node = JSON.Parse(json);

        // When the bundled JSON lists no games, the arrays stay null and the parse runs again on
        // each call.
        int totalHouseAds = GetTotalHouseAd(node);

        if (totalHouseAds > 0)
        {
            preloadedHouseAds = new HouseAdInfo[totalHouseAds];

            for (int i = 0; i < totalHouseAds; i++)
            {
                preloadedHouseAds[i] = new HouseAdInfo();

                // Textures are looked up by buildId. A missing banner marks the entry broken
                // instead of failing, and the same holds for a missing featured image below.
                Texture2D houseAdTexture = (Texture2D)Resources.Load(PRELOADED_HOUSEAD_DIRECTORY_NAME + "/" + GetBuildId(node, i));

                if (houseAdTexture != null)
                {
                    totalPerfectPreloadedHouseAdInfo++;
                    preloadedHouseAds[i].isBroken = false;
                }
                else
                {
                    preloadedHouseAds[i].isBroken = true;
                }
                preloadedHouseAds[i].loadedFromDisc = true;
                preloadedHouseAds[i].loadedFromRemote = false;
                preloadedHouseAds[i].texture = houseAdTexture;
                preloadedHouseAds[i].updated = GetUpdateEpoch(node, i);
                preloadedHouseAds[i].url.android = GetAndroidImageUrl(node, i);
                preloadedHouseAds[i].url.ios = GetIosImageUrl(node, i);

                if (IsFeatured(node, i))
                {
                    Texture2D featuredAdTexture = (Texture2D)Resources.Load(PRELOADED_FEATUREDAD_DIRECTORY_NAME + "/" + GetBuildId(node, i));
                    if (featuredAdTexture != null)
                    {
                        totalPerfectPreloadedFeaturedAdInfo++;
                        preloadedHouseAds[i].featuredAdInfo.isBroken = false;
                        preloadedHouseAds[i].featured = true;
                    }
                    else
                    {
                        preloadedHouseAds[i].featuredAdInfo.isBroken = true;
                        preloadedHouseAds[i].featured = false;
                    }
                    preloadedHouseAds[i].featuredAdInfo.texture = featuredAdTexture;
                }
            }

            preloadedPerfectHouseAds = new HouseAdInfo[totalPerfectPreloadedHouseAdInfo];
            preloadedPerfectFeaturedAds = new HouseAdInfo[totalPerfectPreloadedFeaturedAdInfo];

            int _allPerfectHouseAdInfo = 0;
            int _allPerfectFeaturedAdInfo = 0;

            for (int i = 0; i < totalHouseAds; i++)
            {
                if (!preloadedHouseAds[i].isBroken)
                {
                    preloadedPerfectHouseAds[_allPerfectHouseAdInfo] = preloadedHouseAds[i];
                    _allPerfectHouseAdInfo++;
                }

                // Preloaded featured entries are filtered on their own texture and flag only; the
                // banner's state is not checked here.
                if (preloadedHouseAds[i].featuredAdInfo.texture != null && !preloadedHouseAds[i].featuredAdInfo.isBroken)
                {
                    preloadedPerfectFeaturedAds[_allPerfectFeaturedAdInfo] = preloadedHouseAds[i];
                    _allPerfectFeaturedAdInfo++;
                }
            }
        }
    }

    private static HouseAdInfo GetRandomFeaturedAdInternal(HouseAdInfo[] houseAdInfo)
    {
        // Random.Range with int arguments excludes the upper bound, so the index falls in
        // 0..Length-1; the chosen entry's updated value is then saved as the last shown.
        var index = UnityEngine.Random.Range(0, houseAdInfo.Length);

        PlayerPrefs.SetInt(LAST_SHOWED_FEATURED_AD_STRING, houseAdInfo[index].updated);

        return houseAdInfo[index];
    }

    private static HouseAdInfo GetRandomFeaturedAdInternal(List<HouseAdInfo> houseAdInfo)
    {
        var randomIndex = UnityEngine.Random.Range(0, houseAdInfo.Count);

        PlayerPrefs.SetInt(LAST_SHOWED_FEATURED_AD_STRING, houseAdInfo[randomIndex].updated);

        return houseAdInfo[randomIndex];
    }

    void SaveToDisc(string path, Texture2D texture)
    {
        // When persistentPath has not been set yet, the directory is still created so that the
        // write has a folder.
        if(persistentPath == null)
            GetOrCreateImageDirectory();

        byte[] imageData = texture.EncodeToPNG();

        File.WriteAllBytes(path, imageData);
    }

    void DeleteFromDisc(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    private bool IsInsideImageDirectory(string path)
    {
        if (string.IsNullOrEmpty(persistentPath) || string.IsNullOrEmpty(path))
            return false;

        // Both paths are made absolute, and the base is given exactly one trailing separator.
        // Example: a base ending in DownloadedImages/ does not match a path under
        // DownloadedImagesX/. The ordinal comparison is case-sensitive.
        string baseDir = Path.GetFullPath(persistentPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);

        return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
    }

    string GetOrCreateImageDirectory()
    {
        // Builds the folder path in the shared builder and creates every missing level; the
        // returned string is separate from the builder.
        tempPath.Length = 0;
        tempPath.Append(GetPersistentPath()).Append(HOUSE_AD_DIRECTORY);

        if (!Directory.Exists(tempPath.ToString()))
        {
            Directory.CreateDirectory(tempPath.ToString());
        }

        return tempPath.ToString();
    }

    public static string GetBuildId(JSONNode node, int index)
    {
        // Each accessor reads one field of one game; AsInt and AsBool convert the stored value.
        return node[GAMES][index][BUILD_ID];
    }

    public static int GetUpdateEpoch(JSONNode node, int index)
    {
        return node[GAMES][index][UPDATED].AsInt;
    }

    public static string GetAndroidImageUrl(JSONNode node, int index)
    {
        return node[GAMES][index][ANDROID_URL];
    }

    public static string GetIosImageUrl(JSONNode node, int index)
    {
        return node[GAMES][index][IOS_URL];
    }

    public static string GetHouseAdImageUrl(JSONNode node, int index)
    {
        return node[GAMES][index][HOUSEAD_IMAGE_URL];
    }

    public static string GetFeaturedAdImageUrl(JSONNode node, int index)
    {
        return node[GAMES][index][FEATURED_IMAGE_URL];
    }

    public static bool IsFeatured(JSONNode node, int index)
    {
        return node[GAMES][index][FEATURED].AsBool;
    }

    public static string GetJsonRequestUrl(string _buildId)
    {
        return JSON_REQUEST_URL + _buildId;
    }

    public static bool IsBuildIdEmptyOrNull()
    {
        return string.IsNullOrEmpty(BuildId);
    }

    public static int GetTotalHouseAd(JSONNode node)
    {
        return node[GAMES].Count;
    }

    public static int GetTotalFeaturedAd(JSONNode node)
    {
        // Counts the games flagged as featured in the JSON, whether or not their images loaded.
        int totalHouseAds = GetTotalHouseAd(node);
        int totalFeaturedAds = 0;

        for (int i = 0; i < totalHouseAds; i++)
        {
            if (node[GAMES][i][FEATURED].AsBool)
                totalFeaturedAds++;
        }

        return totalFeaturedAds;
    }

    public static void CheckDelayValue()
    {
        if (self != null)
        {
            // Negative delays are raised to 0 so that Invoke runs StartHouseAd on the next update;
            // with no instance in the scene the call does nothing.
            if (self.delay < 0)
                self.delay = 0;
        }
    }

    public static string GetPersistentPath()
    {
        return Application.persistentDataPath;
    }
}
