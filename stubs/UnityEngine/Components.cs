// Stand-in for Unity's assets and plain components: Camera, audio, Animator, ParticleSystem,
// SpriteRenderer, Sprite, Material, Texture2D, TextAsset, GUI, PlayerPrefs, Resources, WWW and Social.
// Nothing is drawn or played: the state is kept so that the screen list and the tests can read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// This stub returns any Camera in the scene, with no tag check. Unity's Camera.main is the
        /// first enabled camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        /// <summary>Orthographic: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // This stub uses only the camera's position. Rotation and perspective are ignored, and
            // orthographicSize counts even on a perspective camera. Unity's ScreenToWorldPoint
            // goes through the camera's rotation and projection.
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// In this stub, Play needs no clip and isPlaying stays true until Stop. In Unity,
        /// isPlaying turns false when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) { Engine.Log("Animator " + name + " SetTrigger " + trigger); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder: only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object { }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode;
    }

    /// <summary>Keeps the image's bytes; the size comes from a PNG header.</summary>
    public class Texture2D : Texture
    {
        byte[] data = new byte[0];
        int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] bytes)
        {
            // This stub loads only PNG data and gives false for JPEG, while Unity's LoadImage
            // takes both.
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
            data = (byte[])bytes.Clone();
            width = ReadInt(bytes, 16);
            height = ReadInt(bytes, 20);
            return true;
        }

        static int ReadInt(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

        public byte[] EncodeToPNG() { return (byte[])data.Clone(); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Reads src/Resources (copied beside the program): .json and .txt give a TextAsset, .png a Texture2D.</summary>
        public static Object Load(string path)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (var ext in new[] { ".json", ".txt" })
                if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllText(basePath + ext)) { name = Path.GetFileName(path) };
            if (File.Exists(basePath + ".png"))
            {
                var texture = new Texture2D(1, 1) { name = Path.GetFileName(path) };
                texture.LoadImage(File.ReadAllBytes(basePath + ".png"));
                return texture;
            }
            return null;
        }
    }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Engine.guiLabels.Add(text); }
    }

    /// <summary>Kept in a file under persistentDataPath, so the state lasts from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, string>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; dirty = true; }

        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            float v;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); dirty = true; }

        internal static void Flush()
        {
            if (!dirty || values == null) return;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
            File.WriteAllLines(loadedFrom, lines);
            dirty = false;
        }

        internal static void Forget() { values = null; loadedFrom = null; dirty = false; }
    }

    /// <summary>A real HTTP GET through the system's proxy setting, or a file:// read.</summary>
    public class WWW
    {
        readonly System.Threading.Tasks.Task<byte[]> download;
        byte[] result;
        string failure;
        bool finished;

        public WWW(string url)
        {
            download = System.Threading.Tasks.Task.Run(async () =>
            {
                var uri = new Uri(url);
                if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (var response = await client.GetAsync(uri))
                {
                    if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                    return await response.Content.ReadAsByteArrayAsync();
                }
            });
        }

        /// <summary>Waits for the download: a yield on a WWW ends when it does.</summary>
        internal void Finish()
        {
            // In this stub, reading error, bytes or text blocks until the download ends. Unity's
            // WWW does not wait for it; its results only hold once isDone is true.
            if (finished) return;
            finished = true;
            try { result = download.GetAwaiter().GetResult(); }
            catch (Exception e) { failure = e.Message; }
        }

        public string error { get { Finish(); return failure; } }
        public byte[] bytes { get { Finish(); return result; } }
        public string text { get { Finish(); return result == null ? "" : System.Text.Encoding.UTF8.GetString(result); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(1, 1);
                t.LoadImage(bytes);
                return t;
            }
        }
    }

    /// <summary>The sign-in service is not there: Authenticate answers with authenticated, false unless a test set it.</summary>
    public class LocalUser
    {
        public bool authenticated { get; set; }
        public void Authenticate(Action<bool> callback) { callback(authenticated); }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Engine.Log("Social.ReportProgress " + achievementID + " " + progress);
            callback(localUser.authenticated);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Log("Social.ReportScore " + board + " " + score);
            callback(localUser.authenticated);
        }

        public static void ShowAchievementsUI() { Engine.Log("Social.ShowAchievementsUI"); }
        public static void ShowLeaderboardUI() { Engine.Log("Social.ShowLeaderboardUI"); }
    }
}
