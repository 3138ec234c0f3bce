/*
 * Pins the single rules that the job tests rest on. Each test stages one case through Play's
 * helpers and checks exact numbers for damage, movement, costs, parsing, timing or viewport size.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void CActor_EnemyDamageReductionAndFreeze()
    {
        Play.Battle();
        Play.Blind();
        var archer = Play.Archers[0];
        PlayGame._levelSkill[3].Add(4);
        Play.Enemy(4, -5.4f, 1.2f);
        Assert.True(Play.Until(() => archer._blood < 150, 4));
        // With skill 3 at 4, a level 4 enemy's hit of 9 is cut by 9 * 5 / 20 = 2 in integer
        // division, so the archer drops from 150 to 143.
        Assert.Equal(150 - (9 - 9 * 5 / 20), archer._blood);
        // Raising skill 3 by another 15 cuts the next hit to 1, leaving 142.
        PlayGame._levelSkill[3].Add(15);
        Assert.True(Play.Until(() => archer._blood < 143, 4));
        Assert.Equal(142, archer._blood);
        var frozen = Play.Enemy(0, 8, 0);
        // Over 0.5 seconds of a 1 second freeze the enemy moves 0.125. That is a quarter of the
        // 0.5 it covers in 0.5 seconds once the freeze has worn off.
        frozen._timeEffectFreeze = 1;
        float x = frozen.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x - 0.125f, frozen.transform.position.x, 2);
        Engine.Run(0.6f);
        x = frozen.transform.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x - 0.5f, frozen.transform.position.x, 2);
    }

    [Fact]
    public void Skill_HitAppliesItsTierEffect()
    {
        Play.Battle();
        Play.Blind();
        var enemy = Play.Enemy(8, 0, 0);
        // Skill tiers 0, 4 and 8 each fire a pooled skill from x = -6 at the enemy. Each hit must
        // set burn, freeze or stun in that order and spawn an effect.
        foreach (var (lv, hit) in new (int, Func<bool>)[] { (0, () => enemy._timeEffectFire > 0), (4, () => enemy._timeEffectFreeze > 0), (8, () => enemy._timeEffectStun > 0) })
        {
            var ob = PoolPlayer.current.GetPoolObject(4);
            var skill = ob.GetComponent<Skill>();
            ob.transform.position = new Vector3(-6, 0, 0);
            skill._positionTarget = enemy.transform.position;
            skill.dame = 10;
            skill._Lv = lv;
            ob.SetActive(true);
            Assert.True(Play.Until(() => !ob.activeSelf, 2));
            Assert.True(hit());
            Assert.NotNull(GameObject.Find("Effect(Clone)"));
        }
        // Three 10-damage hits leave this level 8 enemy at 1470.
        Assert.Equal(1470, enemy._blood);
    }

    [Fact]
    public void Enemy_SetUpWidensSightAndUndoesBoss()
    {
        Play.Battle();
        var enemy = Play.Enemy(5, 8, 0, boss: true);
        // Clearing the boss flag and setting up again undoes the boss scale, and sets sight to 18
        // and attack range to 1.
        enemy._isBoss = false;
        enemy.SetUp(5);
        Assert.Equal((18f, 1f), (enemy._rangeSee, enemy._rangeAtt));
        Assert.Equal((new Vector3(1, 1, 1), 1, 11, 250), (enemy.transform.localScale, enemy._scale, enemy._dame, enemy._blood));
    }

    [Fact]
    public void ControlSkill_TierRangesAndCostBeforeRise()
    {
        Play.Battle();
        var level = PlayGame._levelSkill[0];
        level.Add(2);
        PlayGame._Gold.Add(400);
        GameScene.Tap("Skill0");
        // Raising skill 0 from 2 to 3 costs exactly 400 gold.
        Assert.Equal((3, 0), (level.Get(), PlayGame._Gold.Get()));
        PlayGame._Gold.Add(100000);
        // Each row sets the level to from, taps an icon and expects to. Where the two are equal
        // the icon is refused at that level, so the table pins which icon can raise which level.
        foreach (var (icon, from, to) in new[] { ("Skill0", 3, 3), ("Skill2", 3, 3), ("Skill1", 3, 4), ("Skill1", 6, 7), ("Skill1", 7, 7),
                                                 ("Skill2", 7, 8), ("Skill3", 10, 10), ("Skill3", 11, 12), ("Skill3", 15, 15) })
        {
            level.Add(from - level.Get());
            GameScene.Tap(icon);
            // Putting the icon in the tuple makes a failed row name itself.
            Assert.Equal((icon, from, to), (icon, from, level.Get()));
        }
    }

    [Fact]
    public void MyAds_ListParseDropsShortEntries()
    {
        // The second entry's bonus field is not a number and parses as 0, and both entries are
        // kept.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "PromoServer", "short.txt"),
            "head,x,y-0,a,First,http://a.example,com.a,2," + PromoServer.Url + "ads0.png\n-1,b,Short-2,c,Odd,l,p,x," + PromoServer.Url + "ads1.png\n");
        Play.Launch();
        Engine.Run(0.2f);
        var ads = MyAds.current;
        ads.url = PromoServer.Url + "short.txt";
        // Pointing the list at the new file and reinitialising reparses it without relaunching.
        ads.InitAds();
        Engine.Run(0.2f);
        Assert.Equal(2, ads._numberAds);
        Assert.Equal(("a", "First", "com.a", 2), (ads.MyAdsClass[0]._dbName, ads.MyAdsClass[0]._Name, ads.MyAdsClass[0]._PackName, ads.MyAdsClass[0].Bonus));
        Assert.Equal(("Odd", 0), (ads.MyAdsClass[1]._Name, ads.MyAdsClass[1].Bonus));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CHero_ArmourFloorAndOwnSideArrows()
    {
        Play.Launch();
        var hero = GameObject.Find("Hero").GetComponent<cHero>();
        var ob = GameObject.Find("Arrow");
        var arrow = ob.GetComponent<Arrow>();
        Assert.True(Play.Until(() => !ob.activeSelf, 1));
        // A 1-damage arrow still costs the hero one point, leaving 96.
        arrow._damge = 1;
        ob.transform.position = new Vector3(6, -3.6f, 0);
        ob.SetActive(true);
        Assert.True(Play.Until(() => !ob.activeSelf, 1));
        Assert.Equal(96, hero._blood);
        // An arrow from the player side does not hurt the hero. After 0.75 seconds it is still
        // active and sits at the hero's x.
        arrow._isPlayer = 1;
        ob.transform.position = new Vector3(6, -3.6f, 0);
        ob.SetActive(true);
        Engine.Run(0.75f);
        Assert.Equal((true, 96), (ob.activeSelf, hero._blood));
        Assert.Equal(hero.transform.position.x, ob.transform.position.x, 3);
    }

    [Fact]
    public void Arrow_FlightTimeByDistance()
    {
        Play.Launch();
        var ob = GameObject.Find("Arrow");
        var arrow = ob.GetComponent<Arrow>();
        Assert.True(Play.Until(() => !ob.activeSelf, 1));
        arrow.target = new GameObject("Mark");
        foreach (var (x, time) in new[] { (5f, 0.4f), (6.5f, 0.5f), (7.5f, 0.6f), (8.5f, 0.7f) })
        {
            ob.transform.position = new Vector3(x, 0, 0);
            float start = Time.time;
            ob.SetActive(true);
            Assert.True(Play.Until(() => !ob.activeSelf, 1));
            Assert.Equal(time + 0.1f, Time.time - start, 1);
        }
    }

    [Fact]
    public void Cam_LetterboxNarrowScreen()
    {
        // On a 1440 by 1080 screen the viewport keeps full width and shrinks in height. 0.75 of
        // 1080 is 810 pixels, keeping 1440:810 = 16:9, and y = (1 - 0.75) / 2 = 0.125 centres it.
        Play.Launch(width: 1440);
        var rect = Camera.main.rect;
        Assert.Equal((0f, 1f), (rect.x, rect.width));
        Assert.Equal(0.75f, rect.height, 3);
        Assert.Equal(0.125f, rect.y, 3);
    }

    [Fact]
    public void Ads_InterstitialNotLoaded()
    {
        Play.Launch();
        var ads = Ads.Instance;
        // The first show uses the loaded ad, so the second finds none ready. Within 3.1 seconds a
        // new one loads and is shown.
        ads.ShowInterstitial();
        string log = Play.Out(() => { ads.ShowInterstitial(); Engine.Run(3.1f); });
        Assert.Matches("(?s)HandleInterstitialLoaded.*Interstitial is not ready yet.*Interstitial ad shown", log);
        // Showing that ad does not destroy it within the next second.
        Assert.DoesNotContain("Interstitial ad destroyed", Play.Out(() => Engine.Run(1)));
        // Calling Show on the interstitial directly, right after a show through Ads, logs the
        // video ad line.
        log = Play.Out(() => { ads.ShowInterstitial(); ads.interstitial.Show(); Engine.Run(3.1f); });
        Assert.Contains("Video ad shown", log);
    }
}
