using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh PERSISTENT_DATA_PATH, a cleared engine, the scripts' and stand-ins'
/// statics back at their first values and a fixed random seed; it drives the game as the host does.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Relaunch();
    }

    /// <summary>As a new start of the program on the same phone: the saved data stays.</summary>
    protected static void Relaunch()
    {
        Engine.Reset();
        Engine.Output = System.Environment.GetEnvironmentVariable("TEST_LOG") == null ? null : (System.Action<string>)System.Console.WriteLine;
        foreach (var assembly in new[] { typeof(Buttons).Assembly, typeof(IStore).Assembly })
            foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (type.TypeInitializer != null) RunInitializer(type.TypeInitializer);
            }
        Social.localUser.authenticated = false;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Runs a static constructor again (reflection's Invoke does not), so the field initializers apply afresh.</summary>
    static unsafe void RunInitializer(ConstructorInfo initializer)
    {
        ((delegate*<void>)initializer.MethodHandle.GetFunctionPointer())();
    }

    public void Dispose()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    /// <summary>Starts the program as host/ does, then runs the commands (a frame after each).</summary>
    protected static void Start(params string[] commands)
    {
        Program.Start();
        Run(commands);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    /// <summary>Starts a run past the tutorial, which only the first Play offers.</summary>
    protected static void StartGame()
    {
        Stat.IsFirstTime();
        Start("click Play", "wait 1");
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    /// <summary>Runs frames until the condition holds; fails after that many seconds.</summary>
    protected static void WaitFor(Func<bool> condition, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Step();
        Assert.True(condition(), "the awaited state did not come");
    }

    /// <summary>Taps the target as a player does: as soon as it is on the screen and scores.</summary>
    protected static void TapTarget()
    {
        int score = ScoreManager.score;
        WaitFor(() => { Run("tap target"); return ScoreManager.score > score; }, 5);
    }

    protected static bool Logged(string text) { return Engine.Logs.Any(l => l.Contains(text)); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static string TextOf(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    protected static bool PopUpShows(Notification.TYPE type) { return Notification.Notify.isOpened && Notification.Notify.CURRENT_ACTION == type; }

    /// <summary>The tile beside the target in its row: the wrong one.</summary>
    protected static GameObject WrongTile()
    {
        var column = TilesManager.target.transform.parent;
        var side = column.parent;
        var other = side.parent.GetChild(side.name == "Left" ? 1 : 0);
        return other.GetChild(1).GetChild(1).gameObject;
    }
}
