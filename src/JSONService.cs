/*
 * A session-wide singleton that keeps the more-games list and its images on disk under
 * persistentDataPath/_MoreGames. Start runs UpdateJSON only once per process, guarded by the
 * static hasUpdated flag. Its callback writes each buffered image and the games JSON. The static
 * GetJSONFromResources and LoadImage read those files back for other classes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class JSONService : MonoBehaviour {
    public static JSONService Instance;
	/// <summary>
	/// Static, so it outlives instances and scene loads; once set, Start skips the update.
	/// </summary>
	public static bool hasUpdated;
	int progress;
    string json = string.Empty;
    /// <summary>
    /// This list and imageNameList are paired by index: bytes at i are saved under the name at i,
    /// so the two lists must have equal length.
    /// </summary>
    private List<byte[]> imageByteList = new List<byte[]>();
    private List<string> imageNameList = new List<string>();
    
    void Awake () {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
        }
    }
    
    void Start () {
		if (!hasUpdated) {
            UpdateJSON (updated => { 
				hasUpdated = true;
				
				for (int i = 0; i < imageByteList.Count; i++) {
					Save (imageByteList[i], imageNameList[i]);
				}
				
				Save ("games.json", json);
            });
        }
    }
    
    private void UpdateJSON (Action<bool> updated) {
    }
	
	private IEnumerator DownloadImage(string imageName, Action<bool> done) {
		yield return null;
	}
	
	/// <summary>
	/// Creates _MoreGames and _ActiveDir as needed and appends ".png", so a name of "icon" is
	/// written to _MoreGames/_ActiveDir/icon.png; readers must add that extension themselves.
	/// </summary>
	private void Save (byte[] bytes, string fileName) {
		if (Directory.Exists (GetPath() + "_MoreGames/") == false) {
			Directory.CreateDirectory (GetPath() + "_MoreGames");
            Directory.CreateDirectory(GetPath() + "_MoreGames/_ActiveDir");
		} else if (Directory.Exists (GetPath() + "_MoreGames/_ActiveDir/") == false) {
            Directory.CreateDirectory(GetPath() + "_MoreGames/_ActiveDir");
        }

		File.WriteAllBytes (GetPath() + "_MoreGames/_ActiveDir/" + fileName + ".png", bytes);
	}
	
	/// <summary>
	/// Writes the text under _MoreGames with the name unchanged, for example games.json.
	/// </summary>
	private void Save(string fileName, string contents) {
        if (Directory.Exists(GetPath() + "_MoreGames") == false) {
            Directory.CreateDirectory(GetPath() + "_MoreGames");
        }

        File.WriteAllText(GetPath() + "_MoreGames/" + fileName, contents);
    }
    
    /// <summary>
    /// File.ReadAllText throws if games.json has not been saved yet.
    /// </summary>
    public static string GetJSONFromResources () {
		return File.ReadAllText (JSONService.GetPath() + "_MoreGames/games.json");
    }

    private IEnumerator GetJSONFromRemote(Action<string> jsonData) {
        WWW www = new WWW (APIUrl.MORE_GAMES_URL);
        // Waits until the request finishes before handing its text to the callback.
        yield return www;
        
        jsonData.Invoke (www.text);
    }
	
	public static Texture2D LoadImage(string imageName) {
		byte[] bytes = File.ReadAllBytes (GetPath() + "_MoreGames/_ActiveDir/" + imageName);
		// The 1x1 size is only a starting point; Texture2D.LoadImage resizes it to the decoded
		// image.
		Texture2D tex = new Texture2D (1, 1);
		tex.LoadImage (bytes);
		return tex;
	}
	
	public static string GetPath () {
		// The trailing slash lets callers append relative paths directly.
		return Application.persistentDataPath + "/";
	}
}
