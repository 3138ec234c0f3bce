/*
 * Provides static helpers shared by both test classes. Launch reloads the scene with a chosen
 * screen size, promo server state and prefs file, and Battle goes on to close the promo panel. The
 * other helpers wait for conditions, capture console output, read the actor lists, drawn text and
 * sound, and stage enemies. The assembly attribute stops tests running in parallel, since all of
 * this works on global state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scene and plays it as a player would.</summary>
static class Play
{
    public static string prefs;

    public static void Launch(bool server = true, int width = 1920, int height = 1080, bool newPrefs = true)
    {
        if (server) PromoServer.Start(); else PromoServer.Stop();
        // Taking a temporary name and deleting the file gives a fresh path with no prefs on it.
        // Passing newPrefs as false keeps the last path, so saved values load again.
        if (newPrefs) { prefs = Path.GetTempFileName(); File.Delete(prefs); }
        GameScene.Load(prefs, width, height);
        Engine.Frame();
    }

    /// <summary>Launches, waits for the promo list and closes the panel.</summary>
    public static void Battle()
    {
        Launch();
        Engine.Run(0.2f);
        Assert.True(GameScene.Tap("CloseAds"));
        Assert.Equal(PlayGame.GameState.Gameplay, PlayGame._stateGame);
    }

    public static bool Until(Func<bool> done, float seconds)
    {
        // The condition is checked before each frame and once more at the end, so at most seconds
        // * 60 frames run.
        for (int i = 0; i < seconds * 60; i++) { if (done()) return true; Engine.Frame(); }
        return done();
    }

    public static string Out(Action a)
    {
        var was = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        // The finally block restores the console even when the action throws.
        try { a(); } finally { Console.SetOut(was); }
        return w.ToString();
    }

    public static cActor[] Archers { get { return AllGame.current._listPlayer.ToArray(); } }
    public static cActor[] Enemies { get { return AllGame.current._listEnemy.ToArray(); } }
    public static bool Drawn(string text) { return Engine.Drawn.Any(d => d.text == text); }
    public static string Sound { get { return global::Sound.Instance.GetComponent<AudioSource>().lastClip; } }
    public static Vector3 ScreenOf(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

    /// <summary>An enemy from the pool, set up and put on the field.</summary>
    public static Enemy Enemy(int level, float x, float y, bool boss = false)
    {
        var ob = PoolPlayer.current.GetPoolObject(1);
        // The z coordinate takes the y value as well. Adding the enemy to the list makes both the
        // game and Enemies see it.
        ob.transform.position = new Vector3(x, y, y);
        var e = ob.GetComponent<Enemy>();
        e._isBoss = boss;
        e.SetUp(level);
        ob.SetActive(true);
        AllGame.current._listEnemy.Add(e);
        return e;
    }

    /// <summary>Archers that see nothing, so that they do not shoot.</summary>
    public static void Blind() { foreach (var a in Archers) a._rangeSee = 0; }
}
