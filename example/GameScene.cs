/*
 * Builds the example's scene in code and drives its input. Load first resets the engine and sets
 * the screen size, prefs file and random seed. It then creates the objects with their components
 * and inspector values, makes prefabs of the units, effect, bonus and skill for PoolPlayer, and
 * calls Engine.Load last. Obj, Child, Box and Blank are the shared builders: a named object at a
 * world or parent-local place, an optional box collider, and a blank sprite sized in pixels. The
 * two Tap overloads turn a named object or a drawn GUI button into a screen point, then press and
 * release there.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene that the editor would hold: its objects and prefabs with their inspector values.
/// Load builds it and runs Awake/OnEnable; the example and the tests both use it.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Points MyAds at the promo list that PromoServer serves from its own folder; without
    /// PromoServer.Start, as with Program's --no-server, the download has nothing to reach.
    /// </summary>
    public static string PromoUrl = PromoServer.Url + "myads.txt";

    public static void Load(string prefs = null, int width = 1920, int height = 1080, int seed = 1)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        PlayerPrefs.path = prefs;
        Random.InitState(seed);

        var cam = Obj("Main Camera", 0, 0, null);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>().orthographicSize = 5;
        cam.AddComponent<Cam>();

        var path = new GameObject("path").AddComponent<iTweenPath>();
        path.pathName = "path";
        path.nodes = new List<Vector3> { new Vector3(0, 0), new Vector3(0, 0), new Vector3(0, 0), new Vector3(0, 0) };

        Obj("AllGame", 0, 4.6f, Blank(300, 30)).AddComponent<AllGame>().f = new Font { name = "Bonus" };
        new GameObject("PlayGame").AddComponent<PlayGame>();

        var effect = Obj("Effect", 0, 0, Blank(50, 50));
        effect.AddComponent<Animator>();
        effect.AddComponent<Effect>();
        var bonus = new GameObject("Bonus");
        bonus.AddComponent<Bonus>();
        var skill = Obj("Skill", 0, 0, Blank(30, 10));
        skill.AddComponent<Skill>();
        // The array order is PoolPlayer's index: GetPoolObject(0) gives Cung, 1 Enemy, 2 Effect, 3
        // Bonus and 4 Skill, the numbers PlayGame and Skill ask for.
        new GameObject("PoolPlayer").AddComponent<PoolPlayer>().prefab = new[] {
            Unit<Cung>("Cung"), Unit<Enemy>("Enemy"), Engine.MakePrefab(effect), Engine.MakePrefab(bonus), Engine.MakePrefab(skill) };

        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        var s = sound.AddComponent<Sound>();
        // Clips names a single clip plainly and numbers the rest, so this gives "die", and the
        // next lines give "skill0" to "skill3" and "fx0" to "fx16".
        s._SoundDie = Clips("die", 1);
        s._SoundSkill = Clips("skill", 4);
        s._SoundFX = Clips("fx", 17);

        new GameObject("SaveGame").AddComponent<SaveGame>();
        new GameObject("Ads").AddComponent<Ads>();

        // ControlSkill comes before the promo panel, so its Update sees a tap on the panel before the
        // panel closes.
        var control = new GameObject("ControlSkill");
        // Icons Skill0 to Skill3 sit at x -1.5, -0.5, 0.5 and 1.5; Program.Show finds them by
        // these names.
        for (int i = 0; i < 4; i++)
            Box(Child(control, "Skill" + i, -1.5f + i, -4.4f, Blank(80, 80)), 0.8f, 0.8f);
        control.AddComponent<ControlSkill>()._IconSpecial = Obj("IconSpecial", -3, -4.4f, Blank(80, 80));

        // The promo panel; MyAds doubles its scale in Awake, so the children's places assume 2.
        var panel = Obj("MyAds", 0, 0, Blank(400, 240));
        panel.transform.position = new Vector3(0, 0, -5);
        var my = panel.AddComponent<MyAds>();
        my.url = PromoUrl;
        my.f = new Font { name = "Promo" };
        Box(Child(panel, "ImageAds", 0, 0, null), 4, 2.4f);
        Box(Child(panel, "IconNext", 2.3f, 0, Blank(40, 40)), 0.4f, 0.4f);
        Box(Child(panel, "IconPre", -2.3f, 0, Blank(40, 40)), 0.4f, 0.4f);
        Box(Child(panel, "CloseAds", 2.1f, 1.3f, Blank(40, 40)), 0.4f, 0.4f);
        Child(panel, "MocTextAds", -1, -1.5f, Blank(40, 40));
        Child(panel, "MocTextMesseger", 0, -2.1f, null);

        Box(Obj("Leaderboard", 7.8f, 4.4f, Blank(80, 80)), 0.8f, 0.8f).AddComponent<GooglePlay>();
        Box(Obj("Leaderboard1", 6.8f, 4.4f, Blank(80, 80)), 0.8f, 0.8f).AddComponent<GooglePlay>();
        new GameObject("FPSDisplay").AddComponent<FPSDisplay>();
        Obj("FarBG", 0, 0, Blank(2000, 1000)).AddComponent<FarBG>();

        var heroObj = Box(Obj("Hero", -7.6f, -3.6f, Blank(80, 100)), 0.8f, 1f);
        heroObj.AddComponent<Animator>().runtimeAnimatorController = Resources.Load("Sprite/Player/Z0/Cung") as RuntimeAnimatorController;
        var hero = heroObj.AddComponent<cHero>();
        hero._rangeSee = hero._rangeAtt = 64;
        hero._armor = 2;
        hero._timeUpdateIdle = 2;

        var arrowObj = Box(Obj("Arrow", 6, -3.6f, Blank(60, 20)), 0.6f, 0.2f);
        arrowObj.GetComponent<Collider2D>().enabled = false;
        arrowObj.GetComponent<Collider2D>().isTrigger = true;
        var arrow = arrowObj.AddComponent<Arrow>();
        arrow.target = heroObj;
        // -1 is the side value that Skill and Program treat as not the player's.
        arrow._isPlayer = -1;
        arrow._damge = 5;

        // Comes after every field above is set, because PoolPlayer.Awake sizes its pools from
        // prefab.Length.
        Engine.Load();
    }

    /// <summary>Press and release on the named object, or on the GUI button with that text drawn in
    /// the last frame; false when there is neither.</summary>
    public static bool Tap(string name)
    {
        // A scene object of that name is tried first; the button is used only when Find gives
        // nothing, and a missing button shows as a null text.
        var go = GameObject.Find(name);
        var button = Engine.Drawn.FirstOrDefault(d => d.kind == "button" && d.text == name);
        // GUI rects count y down from the top, screen points up from the bottom: a button at y 100
        // and 40 high, on a 1080 screen, is pressed at y 1080 - 100 - 20 = 960, its centre.
        if (go != null) Tap(Camera.main.WorldToScreenPoint(go.transform.position));
        else if (button.text != null) Tap(new Vector3(button.rect.x + button.rect.width / 2, Screen.height - button.rect.y - button.rect.height / 2, 0));
        else return false;
        return true;
    }

    /// <summary>Press and release at a screen point, a frame each.</summary>
    public static void Tap(Vector3 screen)
    {
        // Running one frame after the press and another after the release lets Update see the
        // press and the release in separate frames.
        Engine.Press(screen.x, screen.y);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    static GameObject Unit<T>(string name) where T : cActor, new()
    {
        // Blank's 100 pixels a unit makes the 80x100 sprite 0.8 by 1 units, the same size as the
        // collider.
        var go = Box(Obj(name, 0, 0, Blank(80, 100)), 0.8f, 1f);
        go.AddComponent<Animator>();
        var actor = go.AddComponent<T>();
        actor.BarFullHealth = Child(go, "BarFullHealth", 0, 0.7f, Blank(80, 10));
        actor.BarHealth = Child(actor.BarFullHealth, "BarHealth", 0, 0, Blank(80, 10));
        return Engine.MakePrefab(go);
    }

    static GameObject Obj(string name, float x, float y, Sprite sprite)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = sprite;
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x, float y, Sprite sprite)
    {
        // The object is made at the origin and then parented, so x and y become a position local
        // to the parent.
        var go = Obj(name, 0, 0, sprite);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Box(GameObject go, float w, float h)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    /// <summary>Placeholder art: a blank sprite of that many pixels, 100 to a world unit.</summary>
    static Sprite Blank(int w, int h)
    {
        return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100);
    }

    static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip { name = n == 1 ? name : name + i };
        return clips;
    }
}
