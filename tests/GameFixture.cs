/*
 * Gives each test a fresh game with its own player data folder. It points GAME_PREFS_DIR at that
 * folder, routes engine output into Log, seeds Random and starts the host. Dispose resets the
 * engine and deletes the folder only if this run created it. Tests share the engine and the
 * manager singletons, so parallel runs are disabled for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// A fresh run of the game through the start's own scene builders, with its own player data folder.
public sealed class GameRun : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string PrefsDir;
    readonly bool ownsDir;

    public GameRun(string prefsDir = null, bool skipTutorial = true, int seed = 7)
    {
        // A passed-in folder holds saved prefs from an earlier run and is left for that run to
        // delete.
        ownsDir = prefsDir == null;
        PrefsDir = prefsDir ?? Path.Combine(Path.GetTempPath(), "pianotiles-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PrefsDir);
        Engine.output = Log.Add;
        UnityEngine.Random.InitState(seed);
        GameHost.Start();
        // The tutorial tile picker appears only when it is present; choosing tile 0 clears it.
        if (skipTutorial && Find<PopupTutorialTileSelect>() != null)
            Click("PopupTutorialTileSelect", "SelectTile", "0");
    }

    public T Find<T>(int index = 0) where T : Component
    {
        var found = HostCommands.Find(typeof(T));
        // Returns null rather than throwing when fewer components than index + 1 are found.
        return index < found.Count ? (T)found[index] : null;
    }

    public List<T> FindAll<T>() where T : Component { return HostCommands.Find(typeof(T)).Cast<T>().ToList(); }

    public void Click(string type, string method, params string[] args)
    {
        HostCommands.Click(type, method, args);
        // Each click advances one frame so the handler's effects can be seen.
        Engine.Frame();
    }

    public void Wait(float seconds) { Engine.RunSeconds(seconds); }

    public Popup TopPopup { get { return PopupManager.Instance.GetCurrentPopup(); } }

    public static Vector2 Center(Component c)
    {
        var r = ((RectTransform)c.transform).worldRect;
        return r.center;
    }

    public void Tap(Component c) { HostCommands.Tap(Center(c)); }

    public void AssertNoErrors() { Assert.Empty(Engine.errors); }

    public void Dispose()
    {
        Engine.Reset();
        if (ownsDir && Directory.Exists(PrefsDir)) Directory.Delete(PrefsDir, true);
    }
}
