// The engine's part of the stand-in: the frame loop, the message order, scene registry and loads,
// destroy at the end of the frame, input, and the screen list. host/ and tests/ drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Everything Debug.Log and the stand-ins wrote, in order.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        internal static int frame;
        internal static bool loading;
        static int holdWake;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly List<string> guiLabels = new List<string>();
        static int requestedLevel = -1;

        class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }

        // ---- host and test side ----

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        public static void LoadFirstScene() { Load(0, false); }

        public static void Step()
        {
            frame++;
            Time.Advance(FrameTime);
            keysUp = new HashSet<KeyCode>(pendingKeys);
            pendingKeys.Clear();
            var snapshot = behaviours.ToArray();
            foreach (var mb in snapshot)
                if (Runnable(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in snapshot)
                if (mb.started && Runnable(mb)) Send(mb, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready()) c.Advance();
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.clock < i.at - 1e-6) continue;
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, FrameTime);
                if (!i.owner.destroyed) Call(i.owner, FindMethod(i.owner.GetType(), i.method, 0), null);
            }
            guiLabels.Clear();
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runnable(mb)) Send(mb, "OnGUI");
            EndOfFrame();
        }

        /// <summary>Runs frames until that many seconds of frames have passed (game time may be paused).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void SendKey(KeyCode key) { pendingKeys.Add(key); }

        public static void ApplicationPause()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationPause", true);
        }

        public static bool Click(string name)
        {
            var go = GameObject.Find(name);
            if (go == null) return false;
            if (!EventSystem.current.enabled) return true;
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                if (button.enabled) Guard(button.onClick.Invoke);
                return true;
            }
            foreach (var h in go.components.OfType<IPointerClickHandler>().ToArray())
                Guard(() => h.OnPointerClick(new PointerEventData(EventSystem.current)));
            return true;
        }

        public static bool Tap(string name) { return Tap(GameObject.Find(name)); }

        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            if (!EventSystem.current.enabled) return true;
            foreach (var h in go.components.OfType<IPointerDownHandler>().ToArray())
                Guard(() => h.OnPointerDown(new PointerEventData(EventSystem.current)));
            return true;
        }

        /// <summary>Makes an object a prefab: an asset outside the scene that loads leave alone.</summary>
        public static T MakePrefab<T>(T go) where T : Object
        {
            var g = (GameObject)(Object)go;
            g.isAsset = true;
            Forget(g.transform);
            return go;
        }

        static void Forget(Transform t)
        {
            objects.Remove(t.gameObject);
            foreach (var c in t.children) Forget(c);
        }

        /// <summary>The screen: every active object with its Text, Image, RawImage and SpriteRenderer state, then the GUI labels.</summary>
        public static string Look()
        {
            var sb = new StringBuilder();
            sb.AppendLine("--- scene " + Application.loadedLevel + " " + Application.loadedLevelName + " ---");
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Describe(go.transform, go.name, sb);
            foreach (var label in guiLabels) sb.AppendLine("GUI: " + label);
            return sb.ToString();
        }

        static void Describe(Transform t, string path, StringBuilder sb)
        {
            var go = t.gameObject;
            foreach (var c in go.components)
            {
                if (c is Text) sb.AppendLine(path + ": text \"" + ((Text)c).text + "\"");
                else if (c is Image) sb.AppendLine(path + ": image " + Named(((Image)c).sprite) + " " + ((Image)c).color + " fill " + ((Image)c).fillAmount);
                else if (c is RawImage) sb.AppendLine(path + ": raw image " + Named(((RawImage)c).texture));
                else if (c is SpriteRenderer) sb.AppendLine(path + ": sprite " + Named(((SpriteRenderer)c).sprite) + " " + ((SpriteRenderer)c).color + " at " + t.position);
            }
            foreach (var child in t.children)
                if (child.gameObject.activeSelf) Describe(child, path + "/" + child.name, sb);
        }

        static string Named(Object o) { return o == null ? "none" : o.name; }

        /// <summary>Clears every object, script, timer, key, log and scene, for a test's fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            scenes.Clear(); pendingKeys.Clear(); keysUp.Clear(); guiLabels.Clear(); Logs.Clear();
            frame = 0; holdWake = 0; loading = false; requestedLevel = -1; QuitRequested = false;
            Time.Reset();
            Application.loadedLevel = 0; Application.loadedLevelName = "";
            EventSystem.current.enabled = true;
            AudioListener.volume = 1;
            PlayerPrefs.Forget();
        }

        // ---- engine side ----

        internal static void Log(string line)
        {
            Logs.Add(line);
            if (Output != null) Output(line);
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { LogException(e); }
        }

        internal static void Add(GameObject go) { objects.Add(go); }
        internal static GameObject[] Live() { return objects.ToArray(); }

        sealed class Hold : IDisposable { public void Dispose() { holdWake--; } }
        internal static IDisposable HoldWake() { holdWake++; return new Hold(); }

        static bool Marked(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.markedForDestroy) return true;
            return false;
        }

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.isEnabled && !mb.markedForDestroy && mb.gameObject.activeInHierarchy && !Marked(mb.gameObject);
        }

        internal static void Wake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || loading || holdWake > 0) return;
            mb.awoken = true;
            behaviours.Add(mb);
            Send(mb, "Awake");
            if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading || holdWake > 0) return;
            var list = new List<MonoBehaviour>();
            Gather(go.transform, list);
            foreach (var mb in list)
            {
                if (nowActive)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.isEnabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
                }
                else if (mb.awoken && mb.isEnabled)
                {
                    Send(mb, "OnDisable");
                    StopCoroutines(mb, null);
                }
            }
        }

        static void Gather(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            foreach (var child in t.children.ToArray()) Gather(child, list);
        }

        internal static void MarkForDestroy(Object o)
        {
            o.markedForDestroy = true;
            toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            if (go == null)
            {
                var mb = o as MonoBehaviour;
                // In this stub, a script destroyed on its own gets OnDisable but no OnDestroy.
                // Unity also sends OnDestroy to a destroyed script.
                if (mb != null && mb.awoken && mb.isEnabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            if (go.activeInHierarchy) ActivationChanged(go, false);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Kill(go.transform);
        }

        static void Kill(Transform t)
        {
            var go = t.gameObject;
            go.destroyed = true;
            foreach (var c in go.components)
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
            }
            objects.Remove(go);
            foreach (var child in t.children) Kill(child);
        }

        static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            behaviours.RemoveAll(mb => mb.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            PlayerPrefs.Flush();
            if (requestedLevel >= 0)
            {
                int level = requestedLevel;
                requestedLevel = -1;
                Load(level, true);
            }
        }

        internal static void RequestLoad(int level)
        {
            if (!scenes.ContainsKey(level)) throw new ArgumentException("no scene " + level + " is registered");
            requestedLevel = level;
        }

        internal static void RequestLoad(string name)
        {
            foreach (var s in scenes)
                if (s.Value.Key == name) { RequestLoad(s.Key); return; }
            throw new ArgumentException("no scene " + name + " is registered");
        }

        static void Load(int level, bool notify)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            behaviours.RemoveAll(mb => mb.destroyed);
            Application.loadedLevel = level;
            Application.loadedLevelName = scenes[level].Key;
            Time.LevelLoaded();
            loading = true;
            try { scenes[level].Value(); }
            finally { loading = false; }
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) Wake(c);
            if (!notify) return;
            foreach (var mb in behaviours.ToArray())
                if (Runnable(mb)) Send(mb, "OnLevelWasLoaded", level);
        }

        internal static MethodInfo FindMethod(Type type, string name, int maxParameters)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= maxParameters);
            methods[key] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            Call(mb, FindMethod(mb.GetType(), message, 1), argument);
        }

        static void Call(MonoBehaviour mb, MethodInfo m, object argument)
        {
            if (m == null) return;
            var parameters = m.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                var type = parameters[0].ParameterType;
                args = new[] { argument != null && type.IsInstanceOfType(argument) ? argument : (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            try { m.Invoke(mb, args); }
            catch (Exception e) { LogException(e); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner && (methodName == null || c.methodName == methodName)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.clock + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
    }

    public static class Time
    {
        internal static double clock;
        static double levelLoadClock, realtime;
        static float scaledDelta;
        public static float timeScale = 1;
        public static float deltaTime { get { return scaledDelta; } }
        public static float timeSinceLevelLoad { get { return (float)(clock - levelLoadClock); } }
        public static float realtimeSinceStartup { get { return (float)realtime; } }

        /// <summary>
        /// Each Step adds a fixed FrameTime of real time and FrameTime times timeScale of game
        /// time. So deltaTime never varies and realtimeSinceStartup follows frames, not the wall
        /// clock as in Unity.
        /// </summary>
        internal static void Advance(float frameTime)
        {
            scaledDelta = frameTime * timeScale;
            clock += scaledDelta;
            realtime += frameTime;
        }

        internal static void LevelLoaded() { levelLoadClock = clock; }
        internal static void Reset() { clock = levelLoadClock = realtime = 0; scaledDelta = 0; timeScale = 1; }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// This stub ignores the value: a Step is always FrameTime long, whatever is set here.
        /// </summary>
        public static int targetFrameRate;

        public static void LoadLevel(int level) { Engine.RequestLoad(level); }
        /// <summary>
        /// In this stub, both overloads return nothing and load at the end of the frame, just as
        /// LoadLevel does. Unity's LoadLevelAsync returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(int level) { Engine.RequestLoad(level); }
        public static void LoadLevelAsync(string name) { Engine.RequestLoad(name); }
        public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }

        /// <summary>
        /// In this stub nothing closes: QuitRequested only stops Wait from running more frames.
        /// Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>The folder PERSISTENT_DATA_PATH names, by default one beside the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity's path is fixed by the platform. In this stub the environment can move it,
                // and the folder is created on each read.
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(AppContext.BaseDirectory, "PersistentData");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
