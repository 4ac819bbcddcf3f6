// The chapter fight and the endless arena, each played from StartScene through the UI, and the
// fight's controls and their rules on the real scenes, prefabs and tables.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>What the fight tests share: entering a fight as a player does, holding controls, reading it.</summary>
public abstract class FightTest : GameTest
{
    /// <summary>
    /// The fight HUD's path prefix; the helpers take control paths relative to it.
    /// </summary>
    protected const string View = "Canvas/FightSceneView/";

    /// <summary>
    /// Read on every use, so after a restart it is the new player.
    /// </summary>
    protected static Character Player => FightSceneManager.instance.character;

    /// <summary>
    /// The tests use index 0 for the knife, 1 for the pistol and 3 for gun 1003; the cast needs a
    /// GunAttacks at that index.
    /// </summary>
    protected static GunAttacks Gun(int index) => (GunAttacks)ChangeGunMovement.Instance.attackList[index];

    /// <summary>Home → Chapters → chapter n (the chapters before it won) → its fight.</summary>
    protected void ToChapter(int n)
    {
        StartToHome();
        if (n > 1)
        {
            // This marks chapters before n as won: n = 2 gives "101", the same value a chapter 1
            // win stores.
            GameData.Instance.profileList[0].MainMissionProgress = "10" + (n - 1);
        }
        Click(Home + "ModeOne");
        Click("Canvas/ChapterView/Chapter" + n + "/Confirm");
        Wait(1);
    }

    /// <summary>Pointer down on a fight control, frames, then up (the joystick takes it on itself).</summary>
    protected static void Hold(string control, float seconds)
    {
        Pointer(View + control, "down");
        Wait(seconds);
        // The release goes to the first part of the path: "Joystick/Right" lets go on "Joystick",
        // and "Shoot" on "Shoot".
        Pointer(View + control.Split('/')[0], "up");
    }

    /// <summary>Holds a control until done() (at most 20 s), then lets go.</summary>
    protected static void HoldUntil(string control, Func<bool> done)
    {
        Pointer(View + control, "down");
        // done is checked before each frame, so a condition that already holds runs no frame; the
        // final assert comes after the release.
        for (int i = 0; i < 1200 && !done(); i++)
        {
            Engine.RunFrame(Step);
        }
        Pointer(View + control.Split('/')[0], "up");
        Assert.True(done(), "holding " + control + " did not get there");
    }

    protected static Character[] Enemies()
    {
        // Only characters with an ai, ordered by x; dead ones still in the scene are included,
        // which is why tests filter on Blood > 0.
        return UnityEngine.Object.FindObjectsOfType<Character>().Where(c => c.ai != null).OrderBy(c => c.transform.position.x).ToArray();
    }

    /// <summary>Hits through the character's hurt box, as a bullet of attacker would, until it dies.</summary>
    protected static void ShootDown(Character target, Character attacker)
    {
        CharacterHurtBox hurt = target.GetComponentInChildren<CharacterHurtBox>();
        while (target.Blood > 0)
        {
            hurt.Damage(new DamageInfo(null, Vector3.zero, null, attacker));
        }
        // One frame after the last hit lets the death take effect before the caller checks views
        // or counts.
        Engine.RunFrame(Step);
    }

    /// <summary>A chapter enemy made by the fight manager at x, facing right or turned left.</summary>
    protected static Character Enemy(string id, float x, bool left = false)
    {
        // New enemies face right (localScale.x > 0), so left turns them toward lower x.
        Character enemy = FightSceneManager.instance.CreateOpponent(id, new Vector3(x, 0, 0));
        if (left)
        {
            enemy.SwitchDirection();
        }
        return enemy;
    }

    protected static float Fill(string path) => Find(View + path).GetComponent<Image>().fillAmount;
}

/// <summary>
/// Each test reaches a fight as a player does and drives it with Hold, Click and Wait on the HUD,
/// then requires Engine.Errors to be empty.
/// </summary>
public class FightTests : FightTest
{
    [Fact]
    public void ChapterFightWavesHitsAndWinUnlocksTheNextChapter()
    {
        ToChapter(1);
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        // Chapter 1 starts with the pistol (1001) current, 12 in the clip and no stock, and no
        // enemies until a trigger is reached.
        Assert.Equal(new[] { "1001", "1000" }, CustomData.Instance.dataUnion.currWeapon);
        Assert.Equal(1, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Equal("12/0", TextAt(View + "changeWeapon/Text"));
        Assert.Equal("weapon1_on", Find(View + "changeWeapon").GetComponent<Image>().sprite.name);
        Assert.Equal(1f, Fill("Blood"));
        Assert.Empty(Enemies());

        // Walking right for 2.4 s reaches the first trigger, which brings 100 and 101, left to
        // right.
        Hold("Joystick/Right", 2.4f);
        Character[] wave = Enemies();
        Assert.Equal(new[] { "100", "101" }, wave.Select(e => e.CharacterId));
        // A second of Shoot fires three pistol shots (12 to 9); the first guard is hurt and the
        // enemy bar names it.
        string shots = Printed(() => Hold("Shoot", 1));
        Assert.Contains("[audio] PistolNormal", shots);
        Assert.Equal("9/0", TextAt(View + "changeWeapon/Text"));
        Character guard = wave[0];
        Assert.True(guard.Blood < guard.MaxBlood);
        Assert.Equal("Guard", TextAt(View + "EnemyBar/Name"));
        // The bar's fill is blood over max blood, held at 0 once blood is below zero.
        Assert.Equal(Math.Max(0, guard.Blood / guard.MaxBlood), Fill("EnemyBar/Blood"), 3);
        Wait(1);
        // A second later the enemies have hurt the player, whose bar reads Blood/100.
        Assert.True(Player.Blood < 100);
        Assert.Equal(Player.Blood / 100, Fill("Blood"), 3);

        // Wave 1 dead while wave 2 waits: no win yet.
        Array.ForEach(wave, e => ShootDown(e, Player));
        Assert.False(Shown("Canvas/WinView"));
        // Walking on passes the second trigger; a second later the trigger is hidden and its
        // enemies 102 and 103 are out.
        Hold("Joystick/Right", 5);
        Wait(1);
        Assert.False(Shown("Wave2"));
        Character[] second = Enemies().Where(e => e.Blood > 0).ToArray();
        Assert.Equal(new[] { "102", "103" }, second.Select(e => e.CharacterId));
        ShootDown(second[0], Player);
        Assert.False(Shown("Canvas/WinView"));
        ShootDown(second[1], Player);
        // Only the last kill of the last wave wins, and progress "101" is both in memory and in
        // the saved profile.
        Assert.True(Shown("Canvas/WinView"));
        Assert.Equal("101", GameData.Instance.profileList[0].MainMissionProgress);
        Assert.Equal("101", Saved().MainMissionProgress);
        Assert.Contains("[audio] HomeSceneView", Printed(() => Click("Canvas/WinView/Return")));
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        // With chapter 1 won, chapter 2 can be entered.
        Click(Home + "ModeOne");
        Click("Canvas/ChapterView/Chapter2/Confirm");
        Wait(1);
        Assert.Equal("fight_2", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ChapterIsWonOnlyOnceTheLastWaveTriggerIsDoneEvenIfItsEnemiesDieAtOnce()
    {
        ToChapter(1);
        Hold("Joystick/Right", 2.4f);
        Array.ForEach(Enemies(), e => ShootDown(e, Player));
        // The player is placed on the second trigger, then up to 300 frames run until two living
        // enemies are out.
        Player.transform.position = Find("Wave2").transform.position;
        for (int i = 0; i < 300 && Enemies().Count(e => e.Blood > 0) < 2; i++)
        {
            Engine.RunFrame(Step);
        }
        // Both of the last wave are down before their trigger has finished: no win yet.
        Array.ForEach(Enemies(), e => ShootDown(e, Player));
        // The trigger is still shown, so it has not finished; the win comes a second later, once
        // it has.
        Assert.True(Shown("Wave2"));
        Assert.False(Shown("Canvas/WinView"));
        Wait(1);
        Assert.True(Shown("Canvas/WinView"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Home → Shop, buys with the given buyers, Start → the arena.</summary>
    void ToArena(params int[] buyers)
    {
        StartToHome();
        Click(Home + "ModeTwo");
        Array.ForEach(buyers, b => Click("Canvas/ShopView/Buyer" + b + "/Confirm"));
        Click("Canvas/ShopView/Start");
        Wait(1);
    }

    [Fact]
    public void ArenaFillsBoughtGunsSpawnsStrongerMonstersAndKeepsTheBest()
    {
        // Only scores submitted during this test are compared, by skipping those already there.
        int submitted = PluginManager.Instance.SubmittedScores.Count;
        // Buyers 0 and 2 leave the shop with gun 1003 current at 30/30 and the pistol at 12 with
        // 44 in stock.
        ToArena(0, 2);
        Assert.Equal("fight_arena", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "1003", "1001", "1000" }, CustomData.Instance.dataUnion.currWeapon);
        Assert.Equal(3, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Equal("30/30", TextAt(View + "changeWeapon/Text"));
        Assert.Equal((12, 44), (Gun(1).CurrBulletNum, Gun(1).MaxBulletNum));
        Assert.Equal("0", TextAt(View + "EndlessKillNum"));
        Assert.Empty(Enemies());

        // After 0.6 s, three monsters stand at the spawn points, each named by its spawn index,
        // all id 100 with 40 blood.
        Wait(0.6f);
        Character[] first = Enemies();
        Assert.Equal(3, first.Length);
        Vector3[] spawns = FightSceneManager.instance.endlessPos.Select(t => t.position).ToArray();
        Assert.All(first, e => Assert.Equal(spawns[int.Parse(e.name)], e.transform.position));
        Assert.All(first, e => Assert.Equal(("100", 40f), (e.CharacterId, e.MaxBlood)));

        // A short push left turns the player to face left before shooting.
        Hold("Joystick/Left", 0.1f);
        var known = first.ToList();
        // The monsters level up once for each three killed.
        for (int kills = 1; kills <= 3; kills++)
        {
            HoldUntil("Shoot", () => FightSceneManager.instance.endlessKillNum == kills);
            Assert.Equal("" + kills, TextAt(View + "EndlessKillNum"));
            Character fresh = Enemies().Single(e => !known.Contains(e));
            known.Add(fresh);
            // kills / 3 is integer division: the replacements after kills 1 and 2 are id 100, and
            // after kill 3 id 101 with the table's health plus 10.
            Assert.Equal("" + (100 + kills / 3), fresh.CharacterId);
            Assert.Equal(GameData.Instance.monsterDataDictionary[fresh.CharacterId].Health + kills / 3 * 10, fresh.MaxBlood);
            Assert.Contains(fresh.transform.position, spawns);
            // Each kill brings exactly one new monster at a spawn point, so three stay alive.
            Assert.Equal(3, Enemies().Count(e => e.Blood > 0));
        }

        // The first monster kills the player; the best of 3 is kept in memory and on disk and is
        // submitted once.
        ShootDown(Player, known[0]);
        Assert.Equal(3, GameData.Instance.profileList[0].EndlessMaxKillNum);
        Assert.Equal(3, Saved().EndlessMaxKillNum);
        Assert.Equal(new[] { 3 }, PluginManager.Instance.SubmittedScores.Skip(submitted));
        // The arena's lose view offers Quit but no Restart.
        Assert.True(Shown("Canvas/LoseView/Image/Quit"));
        Assert.False(Shown("Canvas/LoseView/Image/Restart"));
        Click("Canvas/LoseView/Image/Quit");
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ArenaDeathBelowTheBestKeepsItAndSubmitsNothing()
    {
        int submitted = PluginManager.Instance.SubmittedScores.Count;
        StartToHome();
        // A best of 5 is set before the run, which ends after a single kill.
        GameData.Instance.profileList[0].EndlessMaxKillNum = 5;
        Click(Home + "ModeTwo");
        Click("Canvas/ShopView/Buyer4/Confirm");
        Click("Canvas/ShopView/Start");
        Wait(2);
        // The shotgun's five pellets fan out 6 degrees apart (give or take a fifth) around its aim.
        Hold("Shoot", 0.1f);
        double[] angles = Engine.RootObjects.Where(o => o.name == "BulletShot" && o.activeSelf)
            .Select(o => Math.Atan2(o.GetComponent<Rigidbody2D>().velocity.y, o.GetComponent<Rigidbody2D>().velocity.x) * 180 / Math.PI).ToArray();
        Assert.Equal(5, angles.Length);
        // Four gaps of 6 degrees make 24 from the first pellet to the last, and a fifth either way
        // gives 19.2 to 28.8.
        Assert.InRange(angles.Max() - angles.Min(), 19.2, 28.8);
        ShootDown(Enemies()[0], Player);
        // One kill is below the best of 5, so the best stays and nothing is submitted.
        ShootDown(Player, Enemies()[1]);
        Assert.Equal(5, GameData.Instance.profileList[0].EndlessMaxKillNum);
        Assert.Equal(submitted, PluginManager.Instance.SubmittedScores.Count);
        Assert.True(Shown("Canvas/LoseView"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void JoystickWalksAndCrawlsRollAndJumpMoveThenStand()
    {
        ToChapter(1);
        Transform p = Player.transform;
        Hold("Joystick/Right", 0.5f);
        // Half a second right moves about 1.5 units and leaves the player idle after release.
        Assert.InRange(p.position.x, 1.4f, 1.6f);
        Assert.Equal(AnimationState.idle0, Player.AnimationState);
        Hold("Joystick/Left", 0.5f);
        Assert.InRange(p.position.x, -0.1f, 0.1f);
        // Walking left turns the player (negative x scale); one step right turns it back.
        Assert.True(p.localScale.x < 0);
        Hold("Joystick/Right", Step);

        // Down on the joystick starts a crawl at once (rolling1) that goes on after release, then
        // stands up about 2.5 units on and is idle 0.6 s later.
        Pointer(View + "Joystick/Down", "down");
        Assert.Equal(AnimationState.rolling1, Player.AnimationState);
        Wait(0.3f);
        Pointer(View + "Joystick", "up");
        Assert.Equal(AnimationState.rolling1, Player.AnimationState);
        Wait(0.3f);
        Assert.Equal(AnimationState.stand_up, Player.AnimationState);
        float crawled = p.position.x;
        Assert.InRange(crawled, 2.3f, 2.7f);
        Wait(0.6f);
        Assert.Equal(AnimationState.idle0, Player.AnimationState);

        // The Roll button rolls (rolling0) for under 0.4 s and covers about 1.9 units.
        Hold("Roll", Step);
        Assert.Equal(AnimationState.rolling0, Player.AnimationState);
        Wait(0.4f);
        Assert.Equal(AnimationState.stand_up, Player.AnimationState);
        Assert.InRange(p.position.x - crawled, 1.7f, 2.1f);
        Wait(0.6f);

        // Jump acts on pointer enter and starts on the next frame, rises to between 1.5 and 4, and
        // is back at 0 and idle 1.9 s in.
        Pointer(View + "Jump", "enter");
        Engine.RunFrame(Step);
        Assert.Equal(AnimationState.jump0, Player.AnimationState);
        Wait(0.4f);
        Assert.InRange(p.position.y, 1.5f, 4);
        Wait(1.5f);
        Assert.Equal(0, p.position.y, 2);
        Assert.Equal(AnimationState.idle0, Player.AnimationState);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>Clicks Reload and says whether the reload started (its tone), then lets it end.</summary>
    static bool Reload()
    {
        // 0.6 s lets a started reload finish before the caller reads the clip.
        bool started = Printed(() => Click(View + "Reload")).Contains("[audio] ChangeBullet");
        Wait(0.6f);
        return started;
    }

    [Fact]
    public void ShotsKeepTheCooldownAndReloadTakesWhatTheStockAllows()
    {
        ToChapter(1);
        // A full second of Shoot still fires only three shots, since the cooldown limits the rate.
        Hold("Shoot", 1);
        Assert.Equal("9/0", TextAt(View + "changeWeapon/Text"));
        GameObject shot = Engine.RootObjects.First(o => o.name == "BulletPistol" && o.activeSelf);
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x > 0);
        // The shot reaches an enemy in the frame it appears, before it has a movement.
        Character fresh = Enemy("100", shot.transform.position.x);
        Engine.RunFrame(Step);
        // One hit takes guard 100 from 40 to 20.
        Assert.Equal(20, fresh.Blood);
        Wait(0.5f);
        // Nothing more fires after release, and with no stock Reload does not start.
        Assert.Equal("9/0", TextAt(View + "changeWeapon/Text"));
        Assert.False(Reload());

        // With 2 in stock the reload takes both (9 + 2 = 11); with 24 more it takes only the 1
        // that fills the clip, leaving 23; a full clip does not reload.
        ChangeGunMovement.Instance.AddBullet(1, 2);
        Assert.Equal("9/2", TextAt(View + "changeWeapon/Text"));
        Assert.True(Reload());
        Assert.Equal("11/0", TextAt(View + "changeWeapon/Text"));
        ChangeGunMovement.Instance.AddBullet(1, 24);
        Assert.True(Reload());
        Assert.Equal("12/23", TextAt(View + "changeWeapon/Text"));
        Assert.False(Reload());

        // An empty clip reloads by itself while stock is left.
        HoldUntil("Shoot", () => Gun(1).CurrBulletNum == 0);
        Assert.True(Player.GetComponent<ChangeBulletMovement>().isChangeBulet);
        Wait(0.6f);
        // The automatic reload takes 12 of the 23, leaving 11.
        Assert.Equal("12/11", TextAt(View + "changeWeapon/Text"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WeaponPanelSwitchesOwnedGunsAndADryGunFallsBackToTheNextWithBullets()
    {
        ToChapter(2);
        // In chapter 2, guns 1003, 1001 and 1000 are owned, yet the pistol (index 1) is current.
        Assert.Equal(new[] { "1003", "1001", "1000" }, CustomData.Instance.dataUnion.currWeapon);
        Assert.Equal(1, ChangeGunMovement.Instance.WeaponIndex);
        Assert.False(Shown(View + "objs/0"));
        // The panel enables only the entries of owned weapons (0, 1, 3), and the knife's entry
        // shows no count.
        Click(View + "changeWeapon");
        Assert.Equal(new[] { true, true, false, true, false, false, false },
            Enumerable.Range(0, 7).Select(i => Find(View + "objs/" + i).GetComponent<Button>().interactable));
        Assert.Equal(("30/0", "12/0", ""), (TextAt(View + "objs/3/Text"), TextAt(View + "objs/1/Text"), TextAt(View + "objs/0/Text")));
        // Choosing 3 hides its entry, makes it current and the player's attack, and leaves only
        // that gun enabled.
        Click(View + "objs/3");
        Assert.False(Shown(View + "objs/3"));
        Assert.Equal(3, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Same(Gun(3), Player.Attacks);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 7).Where(i => Gun(i).enabled));
        Assert.Equal("30/0", TextAt(View + "changeWeapon/Text"));
        Wait(0.6f);

        // Shooting 1003 dry switches to the pistol, the next owned gun with bullets (slot 2 is not
        // owned); shooting the pistol dry then falls to the knife, which shows no count.
        Assert.Contains("[audio] RifleNormal", Printed(() => HoldUntil("Shoot", () => ChangeGunMovement.Instance.WeaponIndex != 3)));
        Assert.Equal(1, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Equal("12/0", TextAt(View + "changeWeapon/Text"));
        Wait(0.6f);
        HoldUntil("Shoot", () => ChangeGunMovement.Instance.WeaponIndex != 1);
        Assert.Equal(0, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Equal("", TextAt(View + "changeWeapon/Text"));
        Wait(0.6f);
        // The knife attacks, and Reload does not start for it.
        Assert.Contains("knife attack", Printed(() => Hold("Shoot", 0.2f)));
        Assert.False(Reload());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BulletTimeSlowsForItsTimeThenRechargesOnTheCooldownDisplay()
    {
        ToChapter(1);
        PlayerController power = Player.GetComponent<PlayerController>();
        Character enemy = Enemy("100", 20);
        // One step on BulletTime sets timeScale to 0.2 and slows the player.
        Hold("BulletTime", Step);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Player.isSlowTime);
        // While slowed, hits and shots play their Slow tones, the cooldown ring stays full and the
        // power bar drains.
        Assert.Contains("[audio] DamagedSlow", Printed(() => ShootDown(enemy, Player)));
        Assert.Equal(1f, Fill("BulletTime/CoolDown"));
        Assert.Contains("[audio] PistolSlow", Printed(() => Hold("Shoot", 0.5f)));
        Assert.InRange(Fill("PowerStick"), 0.8f, 0.95f);
        // Bullet time is still on after 3.5 s and over 1.2 s later; recharging then starts from
        // about 10 s.
        Wait(3.5f);
        Assert.True(Player.isSlowTime);
        Wait(1.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Player.isSlowTime || enemy.isSlowTime);
        Assert.True(power.isStartCollect);
        Assert.InRange(float.Parse(TextAt(View + "BulletTime/CoolDownText")), 9.5f, 10);
        Assert.InRange(Fill("BulletTime/CoolDown"), 0.95f, 1);

        // A press while recharging does nothing.
        Hold("BulletTime", Step);
        Assert.Equal(1f, Time.timeScale);
        // Halfway through the 10 s, the text reads 4 to 5 and the power bar has refilled to about
        // half.
        Wait(5);
        Assert.InRange(float.Parse(TextAt(View + "BulletTime/CoolDownText")), 4, 5);
        Assert.InRange(Fill("PowerStick"), 0.5f, 0.6f);
        // After the full 10 s the text is empty, the ring is at 0 and the power bar is full, so
        // bullet time starts again.
        Wait(5);
        Assert.False(power.isStartCollect);
        Assert.Equal(("", 0f, 1f), (TextAt(View + "BulletTime/CoolDownText"), Fill("BulletTime/CoolDown"), Fill("PowerStick")));
        Hold("BulletTime", Step);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TakedownOnlyFromBehindWithinRangeKillsAndCoolsDown()
    {
        ToChapter(1);
        AssassinateMovement takedown = Player.GetComponent<AssassinateMovement>();
        // The guard at 1.2 faces left, toward the player, so no takedown happens.
        Character facing = Enemy("100", 1.2f, true);
        Hold("Assassinate", 0.1f);
        Assert.False(takedown.isInCd);
        facing.transform.position = new Vector3(-40, 0, 0);
        // This guard faces away but is 3 units off, out of range: no cooldown, and its blood stays
        // at 40.
        Character far = Enemy("100", 3);
        Hold("Assassinate", 0.1f);
        Assert.False(takedown.isInCd);
        Assert.Equal(40, far.Blood);

        // Facing away at 1.2, the guard is taken down with the ground animation to the right, and
        // a 5 s cooldown starts.
        far.transform.position = new Vector3(1.2f, 0, 0);
        Hold("Assassinate", 0.1f);
        Assert.True(takedown.isInCd);
        Assert.Equal(AnimationState.ass_ground_right_0, Player.AnimationState);
        Assert.InRange(float.Parse(TextAt(View + "Assassinate/CoolDownText")), 4.7f, 5);
        Assert.InRange(Fill("Assassinate/CoolDown"), 0.95f, 1);
        Wait(0.6f);
        Assert.True(far.Blood <= 0);
        // Back to the gun's attack pose: the shooting layer loops again.
        Assert.True(Player.AnimationBridge.skeletonAnimation3.loop);
        // 0.6 + 4.5 = 5.1 s is past the 5 s cooldown, so the text and ring are cleared.
        Wait(4.5f);
        Assert.Equal(("", 0f), (TextAt(View + "Assassinate/CoolDownText"), Fill("Assassinate/CoolDown")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseStopsTimeThenContinuesRestartsOrQuits()
    {
        ToChapter(1);
        Hold("Joystick/Right", 0.5f);
        // Pause sets timeScale to 0 and pauses audio; holding the joystick then neither advances
        // Time.time nor moves the player.
        Click(View + "Pause");
        Assert.True(Shown("Canvas/PauseView"));
        Assert.True(Time.timeScale == 0 && AudioListener.pause);
        float time = Time.time;
        Pointer(View + "Joystick/Right", "down");
        Wait(0.5f);
        Assert.Equal(time, Time.time);
        Assert.InRange(Player.transform.position.x, 1.4f, 1.6f);
        Pointer(View + "Joystick", "up");
        Click("Canvas/PauseView/Continue");
        Assert.False(Shown("Canvas/PauseView"));
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        // Continue restores the scale from before the pause: 0.2 during bullet time, not 1.
        Hold("BulletTime", Step);
        Click(View + "Pause");
        Click("Canvas/PauseView/Continue");
        Assert.Equal(0.2f, Time.timeScale);

        // Restart reloads the fight: the old player compares equal to null, and the new one starts
        // at x 0 with normal time and wave 1 shown again.
        Character before = Player;
        Click(View + "Pause");
        Assert.Contains("[audio] fight_1", Printed(() => Click("Canvas/PauseView/Restart")));
        Wait(1);
        Assert.True(before == null);
        Assert.Equal((0f, 1f), (Player.transform.position.x, Time.timeScale));
        Assert.True(Shown("Wave1"));

        // Quit shows an interstitial ad, goes home and leaves time and audio running.
        Click(View + "Pause");
        Assert.Contains("[ads] interstitial", Printed(() => Click("Canvas/PauseView/Quit")));
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DeathShowsTheLoseViewWhoseRestartReplaysAfterTheAdAndQuitGoesHome()
    {
        ToChapter(1);
        Hold("Joystick/Right", 2.4f);
        // The player stands in wave 1 until the lose view appears, for at most 3000 frames.
        string dying = Printed(() =>
        {
            for (int i = 0; i < 3000 && !Shown("Canvas/LoseView"); i++)
            {
                Engine.RunFrame(Step);
            }
        });
        Assert.True(Player.Blood <= 0);
        // The bar shows 0 rather than a negative fill, and the interstitial at GameMiddle has
        // played.
        Assert.Equal(0f, Fill("Blood"));
        Assert.Contains("[ads] interstitial at GameMiddle", dying);
        Assert.True(Shown("Canvas/LoseView/Image/Restart"));
        // Restart plays a reward video, then reloads chapter 1 with full blood, the player at x 0
        // and no enemies yet.
        Assert.Contains("[ads] reward video watched", Printed(() => Click("Canvas/LoseView/Image/Restart")));
        Wait(1);
        Assert.Equal("fight_1", SceneManager.GetActiveScene().name);
        Assert.Equal((100f, 0f), (Player.Blood, Player.transform.position.x));
        Assert.False(Shown("Canvas/LoseView"));
        Assert.Empty(Enemies());

        // An enemy killed after the player died wins nothing.
        Array.ForEach(UnityEngine.Object.FindObjectsOfType<GenerateEnemy>(), g => UnityEngine.Object.Destroy(g.gameObject));
        Character last = Enemy("100", 20);
        ShootDown(Player, last);
        ShootDown(last, Player);
        Assert.False(Shown("Canvas/WinView"));
        // Progress stays at "100".
        Assert.Equal("100", GameData.Instance.profileList[0].MainMissionProgress);
        Click("Canvas/LoseView/Image/Quit");
        Wait(1);
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WaveTriggersSpawnOnceStaggeredWithGlassAndBossMusic()
    {
        ToChapter(2);
        // Wave 1's first monster is set to 1001 before its trigger is reached.
        Find("Wave1").GetComponent<GenerateEnemy>().monsterIds[0] = "1001";
        Collider2D trigger = Find("Wave1").GetComponent<Collider2D>();
        // Reaching the trigger plays BossOne and disables the trigger collider, so it fires only
        // once.
        string wave = Printed(() => HoldUntil("Joystick/Right", () => Enemies().Length > 0));
        Assert.Contains("[audio] BossOne", wave);
        Assert.False(trigger.enabled);
        Character boss = Enemies().Single();
        Assert.Equal("1001", boss.CharacterId);
        // The boss appears near x 12 facing left, while the window is still hidden.
        Assert.InRange(boss.transform.position.x, 11.9f, 12);
        Assert.True(boss.transform.localScale.x < 0);
        Assert.False(Shown("Window1"));
        // Half a second later the second monster, 105, is out with the window and the glass at the
        // same spot; the glass breaks only after another half second, once, and the trigger is
        // then hidden.
        wave = Printed(() => Wait(0.5f));
        Assert.Equal(new[] { "1001", "105" }, Enemies().Select(e => e.CharacterId));
        Assert.True(Shown("Window1") && Shown("Glass"));
        Assert.Equal(Find("Window1").transform.position, Find("Glass").transform.position);
        Assert.DoesNotContain("BrokenWindow", wave);
        wave = Printed(() => Wait(0.5f));
        Assert.Single(wave.Split('\n'), l => l == "[audio] BrokenWindow");
        Assert.False(Shown("Wave1"));

        // At x 24.5 the next trigger plays BossTwo and brings enemy 1000.
        Player.transform.position = new Vector3(24.5f, 0, 0);
        Assert.Contains("[audio] BossTwo", Printed(() => Wait(0.1f)));
        Assert.Contains("1000", Enemies().Select(e => e.CharacterId));
        Assert.Empty(Engine.Errors);
    }
}
