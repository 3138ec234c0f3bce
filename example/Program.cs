// The engine's part for the example: builds the scene (GameScene), runs frames at 60 per second of
// game time, and turns typed commands into touches, printing what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1920, height = 1080;
        string prefs = "playerprefs.txt";
        bool server = true;
        for (int i = 0; i < args.Length; i++)
        {
            // Each value option takes the next argument through ++i, so the loop skips that value;
            // any other argument prints the usage line and returns before the scene loads.
            if (args[i] == "--width") width = int.Parse(args[++i]);
            else if (args[i] == "--height") height = int.Parse(args[++i]);
            else if (args[i] == "--prefs") prefs = args[++i];
            else if (args[i] == "--no-server") server = false;
            else { Console.WriteLine("options: --width W --height H --prefs FILE --no-server"); return; }
        }
        // With --no-server the listener is never started, so MyAds' request to GameScene.PromoUrl
        // finds nothing listening.
        if (server) PromoServer.Start();
        GameScene.Load(prefs, width, height);
        // One frame runs before any input, so the first tap command can already search
        // Engine.Drawn for buttons drawn in that frame.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The line splits into the command and the rest: "press 100 200" gives "press" and
            // "100 200", which press and move split again. A blank line is skipped without an
            // echo.
            var words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            if (words[0].Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "wait": Engine.Run(F(rest)); break;
                case "tap": if (!GameScene.Tap(rest)) Console.WriteLine("nothing named " + rest + " on screen"); break;
                // Coordinates are screen pixels with y counted from the bottom, the same system
                // Tap computes; each command runs one frame.
                case "press": Engine.Press(F(rest.Split(' ')[0]), F(rest.Split(' ')[1])); Engine.Frame(); break;
                case "move": Engine.Move(F(rest.Split(' ')[0]), F(rest.Split(' ')[1])); Engine.Frame(); break;
                case "release": Engine.Release(); Engine.Frame(); break;
                case "show": Show(); break;
                case "quit": return;
                default: Console.WriteLine("commands: wait S, tap NAME, press X Y, move X Y, release, show, quit"); break;
            }
        }
    }

    /// <summary>
    /// InvariantCulture reads "1.5" with a dot whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Show()
    {
        Console.WriteLine("state {0}, gold {1}, diamonds {2}, level {3}, best level {4}, skill levels {5}",
            PlayGame._stateGame, PlayGame._Gold.Get(), PlayGame._Diamon.Get(), PlayGame._currentLevel.Get(),
            PlayGame._HightLevel.Get(), string.Join(" ", PlayGame._levelSkill.Select(c => c.Get())));
        Console.WriteLine("camera x {0:0.00}, far background x {1:0.00}; upgrades go to type {2}; icons {3} | {4}", Camera.main.transform.position.x,
            GameObject.Find("FarBG").transform.position.x, PlayGame._IndexUpdateIcon,
            string.Join(" ", Enumerable.Range(0, 4).Select(i => GameObject.Find("Skill" + i).GetComponent<SpriteRenderer>().sprite?.name)),
            GameObject.Find("IconSpecial").GetComponent<SpriteRenderer>().sprite?.name);
        var ads = MyAds.current;
        // A _numberAds of 0 prints "no list"; otherwise the entry number is _currentIndexAds + 1,
        // counting from one.
        if (ads._ShowAds)
            Console.WriteLine(ads._numberAds == 0 ? "promo panel: no list" : string.Format("promo panel: entry {0} of {1}, {2}{3}",
                ads._currentIndexAds + 1, ads._numberAds, ads.MyAdsClass[ads._currentIndexAds]._Name, GameObject.Find("IconNext") ? ", next arrow" : ""));
        foreach (var a in AllGame.current._listPlayer.Concat(AllGame.current._listEnemy))
            Unit(a._isPlayer == 1 ? "archer" : "enemy", a._type, a.transform.position, a._blood, a._Maxblood, a._state);
        var hero = GameObject.Find("Hero");
        // The hero's maximum health is printed as a fixed 100, not read from the component.
        if (hero != null) { var h = hero.GetComponent<cHero>(); Unit("hero", h._type, hero.transform.position, h._blood, 100, h._state); }
        foreach (var d in Engine.Drawn)
            Console.WriteLine("{0} \"{1}\"", d.kind, d.text);
        Console.WriteLine("last sound: " + (Sound.Instance.GetComponent<AudioSource>().lastClip ?? "none"));
    }

    static void Unit(string side, int type, Vector3 p, int blood, int max, int state)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(p);
        Console.WriteLine("{0} type {1} at {2} (screen {3:0} {4:0}), health {5}/{6}, state {7}", side, type, (Vector2)p, s.x, s.y, blood, max, state);
    }
}
