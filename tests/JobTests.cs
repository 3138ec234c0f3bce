/*
 * Plays each job through the loaded scene. Every test starts with Play.Launch or Play.Battle,
 * which reload the scene and its static state. It then advances game time with Engine.Frame,
 * Engine.Run or Play.Until, and taps objects by name or by screen point through GameScene. It
 * checks the game's static fields, the text drawn in the last frame, the console log and the last
 * sound played. The scene, Console and statics are global, so the tests rely on the assembly-wide
 * switch in Play.cs that stops them running in parallel.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, played through the example's scene.</summary>
public class JobTests
{
    [Fact]
    public void J1_Launch()
    {
        // Capturing the log around the launch lets the pattern below check the order of the ad
        // callbacks during start-up.
        string log = Play.Out(() => Play.Launch());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(32.4f, AllGame.current.hight, 1);
        // At the default 1920 by 1080 screen the viewport spans the full width.
        Assert.Equal((0f, 1f), (Camera.main.rect.x, Camera.main.rect.width));
        Assert.Matches("(?s)HandleAdLoaded.*HandleInterstitialLoaded.*Banner ad hidden", log);
        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
        Assert.Equal(PlayGame.GameState.MyAds, PlayGame._stateGame);
        Assert.True(MyAds.current._ShowAds);
        // A 2400 by 1080 screen is wider than 16:9, so the viewport is narrowed: 0.8 of 2400 is
        // 1920 pixels, which keeps 1920:1080, and x = (1 - 0.8) / 2 = 0.1 centres it.
        Play.Launch(width: 2400);
        Assert.Equal(0.8f, Camera.main.rect.width, 3);
        Assert.Equal(0.1f, Camera.main.rect.x, 3);
    }

    /// <summary>Whether the promo panel drew its message or its diamond button in the last frame.</summary>
    static bool PromoDrawn()
    {
        // The substring "iamond" matches both "diamond" and "Diamond", and any button counts, so
        // this is true while any part of the panel is drawn.
        return Engine.Drawn.Any(d => d.kind == "button" || d.text.Contains("iamond"));
    }

    [Fact]
    public void J2_PromoPanel()
    {
        Play.Launch();
        var ads = MyAds.current;
        Assert.Null(GameObject.Find("IconNext"));
        // The next icon appears only once the promo list has loaded; Until allows 60 frames here.
        Assert.True(Play.Until(() => GameObject.Find("IconNext") != null, 1));
        Assert.Equal(3, ads._numberAds);
        // Each ad image is a 400 by 240 texture whose sprite rect spans its full width.
        Assert.All(ads._SpriteAdsGame, s => Assert.Equal((400, 240, 400f), (s.texture.width, s.texture.height, s.rect.width)));
        Assert.Same(ads._SpriteAdsGame[0], ads.spr.sprite);
        // With three ads, previous from index 0 wraps to 2, and two taps on next then go 2 to 0 to
        // 1.
        GameScene.Tap("IconPre");
        Assert.Equal(2, ads._currentIndexAds);
        GameScene.Tap("IconNext");
        GameScene.Tap("IconNext");
        Assert.Equal(1, ads._currentIndexAds);
        Assert.Same(ads._SpriteAdsGame[1], ads.spr.sprite);
        // Tapping the image opens the store page of the ad now shown, and the captured log records
        // it.
        Assert.Contains("OpenURL https://play.example/store/apps/details?id=com.example.pocketfarm", Play.Out(() => GameScene.Tap("ImageAds")));
        Assert.True(PromoDrawn());
        GameScene.Tap("CloseAds");
        Assert.Equal(PlayGame.GameState.Gameplay, PlayGame._stateGame);
        Assert.False(ads._ShowAds || PromoDrawn());
    }

    [Fact]
    public void J2_PromoPanelOffline()
    {
        // With the promo server stopped the list fetch fails. 7.1 seconds of game time give
        // exactly three failures, and the panel shows its connecting message meanwhile.
        string log = Play.Out(() => { Play.Launch(server: false); Engine.Run(7.1f); });
        Assert.Equal(3, Regex.Matches(log, "LOAD MY ADS FAIL").Count);
        Assert.True(Play.Drawn("Connecting ... to get free diamond!"));
        // Starting the server without relaunching shows a later retry picking up the list within
        // 3.5 seconds.
        PromoServer.Start();
        Engine.Run(3.5f);
        Assert.Equal(3, MyAds.current._numberAds);
        // Relaunching offline checks that the panel can still be closed even though its list never
        // arrived.
        Play.Launch(server: false);
        GameScene.Tap("CloseAds");
        Assert.Equal(PlayGame.GameState.Gameplay, PlayGame._stateGame);
        Assert.False(PromoDrawn());
    }

    [Fact]
    public void J3_InstallBonus()
    {
        Play.Launch();
        // 0.2 seconds lets the promo list load before the panel is hidden.
        Engine.Run(0.2f);
        MyAds.current.HideMyAds();
        Engine.Frame();
        // Both parts must be false: the hidden panel takes no tap and draws nothing.
        Assert.False(GameScene.Tap("Get 3 diamond") || PromoDrawn());
        PlayGame.ShowCoin();
        Engine.Frame();
        // Before the package is installed, the tap only asks the player to install it and grants
        // nothing.
        Assert.True(GameScene.Tap("Get 3 diamond"));
        Assert.True(Play.Drawn("Would you install it?"));
        Assert.Equal(0, PlayGame._Diamon.Get());
        // Once the package counts as installed, the same tap grants the bonus of 3 with sound
        // fx16. The prefs file then holds exactly these two key=value lines.
        AndroidJavaObject.Install("com.example.castleguard");
        GameScene.Tap("Get 3 diamond");
        Assert.Equal((3, "fx16"), (PlayGame._Diamon.Get(), Play.Sound));
        Assert.Equal(new[] { "Diamon=3", "myads_castle=1" }, File.ReadAllLines(Play.prefs));
        // Reusing the prefs path reloads the saved diamonds and claim state, so a further tap is
        // refused and the count stays at 3.
        Play.Launch(newPrefs: false);
        Engine.Run(0.2f);
        Assert.Equal(3, PlayGame._Diamon.Get());
        Assert.Equal(1, MyAds.current.MyAdsClass[0]._StateSave);
        GameScene.Tap("Get 3 diamond");
        Assert.True(Play.Drawn("Thank you, but you got it before!"));
        Assert.Equal(3, PlayGame._Diamon.Get());
    }

    [Fact]
    public void J4_Battle()
    {
        Play.Battle();
        // Four archers of types 0 to 3 stand at x = -6, and the first three enemies start to the
        // right of x = 8.9.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Play.Archers.Select(a => a._type));
        Assert.All(Play.Archers, a => Assert.Equal(-6f, a.transform.position.x));
        Assert.Equal(4, PlayGame._numbeMC);
        Assert.Equal(3, Play.Enemies.Length);
        Assert.All(Play.Enemies, e => Assert.True(e.transform.position.x > 8.9f));
        int frame = PlayGame._frameGame;
        Engine.Frame();
        // The frame counter advances by one each frame and wraps at 10.
        Assert.Equal((frame + 1) % 10, PlayGame._frameGame);
        var first = Play.Enemies[0];
        bool bonus = false, died = false;
        // The |= operators latch the bonus text and the death sound, which may each appear in one
        // frame only. Using & instead of && keeps both checks running every frame until level 1 is
        // reached, within 30 seconds.
        Assert.True(Play.Until(() => (bonus |= Play.Drawn(" 4$")) & (died |= Play.Sound == "die") & PlayGame._currentLevel.Get() == 1, 30));
        // Clearing level 1 leaves 12 gold, a high level of 1 and a new wave of five enemies, with
        // the first enemy object still among them.
        Assert.Equal((12, 1, 5), (PlayGame._Gold.Get(), PlayGame._HightLevel.Get(), Play.Enemies.Length));
        Assert.Contains(first, Play.Enemies);
        // Raising the level from 1 to 9 and zeroing every enemy's blood clears the wave, so the
        // level becomes 10 and the next wave has 11 enemies.
        PlayGame._currentLevel.Add(8);
        foreach (var e in Play.Enemies) e._blood = 0;
        Assert.True(Play.Until(() => PlayGame._currentLevel.Get() == 10, 2));
        Assert.Equal((10, 11), (PlayGame._HightLevel.Get(), Play.Enemies.Length));
        // One enemy moved to x = -7.1 on the left loses the game within a single frame.
        Play.Enemies[0].transform.position = new Vector3(-7.1f, 0, 0);
        Engine.Frame();
        Assert.Equal(PlayGame.GameState.Lose, PlayGame._stateGame);
        // After the loss the enemies stop moving and the archers' health bars are hidden.
        var where = Play.Enemies.Select(e => e.transform.position).ToArray();
        Engine.Run(1);
        Assert.Equal(where, Play.Enemies.Select(e => e.transform.position));
        Assert.All(Play.Archers, a => Assert.False(a.BarFullHealth.activeSelf));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J5_Boss()
    {
        Play.Battle();
        Play.Blind();
        PlayGame._currentLevel.Add(2);
        // The boss is set up at level 2 after the current level is raised by 2; the expected
        // scale, damage, blood and idle time pin that setup.
        var boss = Play.Enemy(2, -2, 1.2f, boss: true);
        Assert.Equal(new Vector3(2, 2, 1), boss.transform.localScale);
        Assert.Equal((10, 90, 90), (boss._dame, boss._blood, boss._Maxblood));
        Assert.Equal(2f / 3, boss._timeUpdateIdle, 3);
        Skill shot = null;
        // The conditional access keeps the condition false until the boss's first skill object
        // exists, and the blind archers leave the boss alive meanwhile.
        Assert.True(Play.Until(() => (shot = GameObject.Find("Skill(Clone)")?.GetComponent<Skill>()) != null, 5));
        Assert.Equal((-1, 1, 1f), (shot._isPlayer, shot._moveSkill, boss._rangeAtt));
        Assert.InRange(shot._Lv, 0, 15);
    }

    [Fact]
    public void J6_SkillUpgrade()
    {
        Play.Battle();
        // With 250 gold the first upgrade costs 200, leaving 50. It lifts archer 0's damage to 6
        // while archer 1 stays at 1.
        PlayGame._Gold.Add(250);
        GameScene.Tap("Skill0");
        Assert.Equal((1, 50), (PlayGame._levelSkill[0].Get(), PlayGame._Gold.Get()));
        Assert.Equal((6, 1), (Play.Archers[0]._dame, Play.Archers[1]._dame));
        // A tap on empty screen neither upgrades nor leaves gameplay.
        GameScene.Tap(new Vector3(960, 900, 0));
        Assert.Equal((1, PlayGame.GameState.Gameplay), (PlayGame._levelSkill[0].Get(), PlayGame._stateGame));
        // With only 50 gold the upgrade is refused and the promo panel opens instead, moved to z =
        // -5 and showing the install offer.
        GameScene.Tap("Skill0");
        Assert.Equal((1, 50), (PlayGame._levelSkill[0].Get(), PlayGame._Gold.Get()));
        Assert.Equal(PlayGame.GameState.MyAds, PlayGame._stateGame);
        Assert.Equal((true, new Vector3(0, 0, -5)), (MyAds.current._ShowAds, MyAds.current.transform.position));
        Assert.True(Play.Drawn("  Install game to get Free Diamond!") && Play.Drawn("Get 3 diamond"));
        GameScene.Tap("CloseAds");
        Assert.Equal(PlayGame.GameState.Gameplay, PlayGame._stateGame);
        Assert.False(PromoDrawn());
    }

    static string Icons()
    {
        // Joins the sprite names of the four skill icons and the special icon, in that order.
        return string.Join(" ", new[] { "Skill0", "Skill1", "Skill2", "Skill3", "IconSpecial" }.Select(n => GameObject.Find(n).GetComponent<SpriteRenderer>().sprite.name));
    }

    [Fact]
    public void J7_SkillIcons()
    {
        Play.Battle();
        Assert.Equal("Fire_0 Fire_1 Fire_2 Fire_3 Fire_16", Icons());
        // Tapping archer 1 at its screen point swaps every icon to that archer's set.
        GameScene.Tap(Play.ScreenOf(Play.Archers[1].gameObject));
        Assert.Equal(1, PlayGame._IndexUpdateIcon);
        Assert.Equal("Fire_8 Fire_9 Fire_10 Fire_11 Fire_17", Icons());
    }

    /// <summary>
    /// Presses, moves and releases the pointer on the screen's middle row with a frame after each
    /// step. It then checks that the far background followed the camera's x and returns that x.
    /// </summary>
    static float Drag(float from, float to)
    {
        Engine.Press(from, 540);
        Engine.Frame();
        Engine.Move(to, 540);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
        Assert.Equal(Camera.main.transform.position.x, GameObject.Find("FarBG").transform.position.x, 3);
        return Camera.main.transform.position.x;
    }

    [Fact]
    public void J8_CameraPan()
    {
        Play.Battle();
        // The camera is not reset between drags, so they build on each other. A 100 pixel drag
        // left moves it 0.926, long drags stop at the limits of 2.9 and -2.9, and y stays 0.
        Assert.Equal(0.926f, Drag(960, 860), 3);
        Assert.Equal(2.9f, Drag(960, 0));
        Assert.Equal(-2.9f, Drag(0, 1920));
        Assert.Equal(0f, Camera.main.transform.position.y);
        // Panning still works on the lose screen.
        PlayGame.ShowLose();
        Assert.Equal(-2.9f, Drag(1920, 0));
    }

    [Fact]
    public void J9_BonusText()
    {
        Play.Battle();
        Play.Blind();
        // Pool index 3 gives a bonus text object, and its text is set before activation.
        var ob = PoolPlayer.current.GetPoolObject(3);
        ob.transform.position = new Vector3(0, 0, 0);
        ob.GetComponent<Bonus>().bonus = " 7$";
        ob.SetActive(true);
        Engine.Run(0.15f);
        // The text rises from y = 0: it reaches 1 after 0.15 seconds, about 1.4 after 0.6 and
        // about 1.8 after 1.1.
        Assert.Equal(1f, ob.transform.position.y);
        Assert.True(Play.Drawn(" 7$"));
        Engine.Run(0.45f);
        Assert.Equal(1.4f, ob.transform.position.y, 1);
        Engine.Run(0.5f);
        float top = ob.transform.position.y;
        Assert.Equal(1.8f, top, 1);
        // Switching to the promo state stops the rise and hides the text, yet the object still
        // turns itself off within the next 0.2 seconds.
        PlayGame._stateGame = PlayGame.GameState.MyAds;
        Engine.Run(0.2f);
        Assert.Equal((top, true, false), (ob.transform.position.y, ob.activeSelf, Play.Drawn(" 7$")));
        Engine.Run(0.2f);
        Assert.False(ob.activeSelf);
    }

    [Fact]
    public void J10_FpsReadout()
    {
        Play.Launch();
        Engine.Run(2);
        // At 60 frames per second a frame lasts 1000 / 60 = 16.7 ms, and the readout shows this
        // once 2 seconds have passed.
        Assert.True(Play.Drawn("16.7 ms (60 fps)"));
    }

    [Fact]
    public void J11_Leaderboards()
    {
        Play.Launch();
        PlayGame._HightLevel.Add(5);
        // A score posted before sign-in is not what the board shows. After signing in it shows the
        // high level of 5, while a count posted after sign-in shows 7.
        GooglePlay.PostScore(9);
        GooglePlay.LoginGooglePlay();
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("Leaderboard LEADERBOARD_ID_PLACEHOLDER: local player 5", Play.Out(() => GameScene.Tap("Leaderboard")));
        GooglePlay.PostCount(7);
        Assert.Contains("Leaderboard LEADERBOARD_COUNT_ID_PLACEHOLDER: local player 7", Play.Out(() => GameScene.Tap("Leaderboard1")));
        Assert.Contains("LEADERBOARD_COUNT_ID_PLACEHOLDER: local player 7", Play.Out(GooglePlay.ShowLeaderboardCount));
        // After a relaunch the tap signs in first, and the board shows the fresh high level of 0.
        Play.Launch();
        string log = Play.Out(() => GameScene.Tap("Leaderboard"));
        Assert.Matches("(?s)signed in.*LEADERBOARD_ID_PLACEHOLDER: local player 0", log);
    }

    [Fact]
    public void J12_AdsCalls()
    {
        Play.Launch();
        var ads = Ads.Instance;
        // Showing the interstitial destroys the banner, and the interstitial is no longer loaded
        // once shown.
        Assert.Contains("HandleAdOpened", Play.Out(ads.ShowBaner));
        Assert.Contains("Banner ad hidden", Play.Out(ads.HideBaner));
        Assert.Matches("(?s)Banner ad destroyed.*Interstitial ad shown.*HandleInterstitialOpened", Play.Out(ads.ShowInterstitial));
        Assert.False(ads.interstitial.IsLoaded());
    }

    [Fact]
    public void J13_Arrow()
    {
        Play.Launch();
        var arrow = GameObject.Find("Arrow");
        var collider = arrow.GetComponent<Collider2D>();
        // The arrow is mirrored on x. 0.3 seconds after launch it is still in flight inside these
        // bounds with its collider off, and it lands within a further 0.5 seconds.
        Assert.Equal(new Vector3(-0.5f, 0.5f, 1), arrow.transform.localScale);
        Engine.Run(0.3f);
        var p = arrow.transform.position;
        Assert.True(p.x < 2 && p.x > -4 && p.y > -3.6f, p.ToString());
        Assert.False(collider.enabled);
        Assert.True(Play.Until(() => !arrow.activeSelf, 0.5f));
        // When the arrow is fired again from x = 6, its collider stays off, and clearing its
        // target deactivates it on the next frame.
        arrow.transform.position = new Vector3(6, -3.6f, 0);
        arrow.SetActive(true);
        Engine.Frame();
        Assert.False(collider.enabled);
        arrow.GetComponent<Arrow>().target = null;
        Engine.Frame();
        Assert.False(arrow.activeSelf);
    }

    [Fact]
    public void J14_Hero()
    {
        Play.Battle();
        Play.Blind();
        var hero = GameObject.Find("Hero").GetComponent<cHero>();
        // Waiting for the opening arrow to land leaves the hero at 97. An enemy then placed at x =
        // -3.5 drops to 20 blood within 3 seconds.
        Assert.True(Play.Until(() => !GameObject.Find("Arrow"), 1));
        Assert.Equal(97, hero._blood);
        var enemy = Play.Enemy(3, -3.5f, -3.6f);
        Assert.True(Play.Until(() => enemy._blood < 40, 3));
        Assert.Equal(20, enemy._blood);
    }

    [Fact]
    public void J15_Effect()
    {
        Play.Launch();
        var ob = PoolPlayer.current.GetPoolObject(2);
        var effect = ob.GetComponent<Effect>();
        // Animation 1 at sorting order 5 loads its controller by path, and the object turns itself
        // off between 0.3 and 0.4 seconds. Animation 9 lasts between 1.95 and 2.05 seconds.
        effect.LoadAni(1);
        effect.LoadAniIndex(5);
        ob.SetActive(true);
        Assert.Equal(5, effect._spr.sortingOrder);
        Assert.Equal("Sprite/Effect/1/Effect", ob.GetComponent<Animator>().runtimeAnimatorController.name);
        Engine.Run(0.3f);
        Assert.True(ob.activeSelf);
        Engine.Run(0.1f);
        Assert.False(ob.activeSelf);
        effect.LoadAni(9);
        ob.SetActive(true);
        Engine.Run(1.95f);
        Assert.True(ob.activeSelf);
        Engine.Run(0.1f);
        Assert.False(ob.activeSelf);
    }
}
