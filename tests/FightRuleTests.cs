// Pieces that live in the fight prefabs and scenes (touch buttons, window, attack ranges) and the
// kit's public calls (UseItem, AddBlood, Damage, DamageBox) on the real Player0 in a fight.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Each test starts a chapter 1 fight through ToChapter and ends by requiring Engine.Errors to be
/// empty, so an error collected during the run fails the test even when every other assertion
/// holds.
/// </summary>
public class FightRuleTests : FightTest
{
    /// <summary>A pointer event at an offset from the control, with a delta (moving), and no frame.</summary>
    static void Touch<T>(string path, ExecuteEvents.EventFunction<T> kind, float dx = 0, float moving = 0) where T : IEventSystemHandler
    {
        // The path is relative to the fight view, so "Roll" means Canvas/FightSceneView/Roll.
        GameObject target = Find(View + path);
        // The position is the control's point shifted dx along x, which tests inside or outside
        // its rect; a nonzero moving gives a delta whose squared length is above 0, so
        // IsPointerMoving is true.
        PointerEventData data = new PointerEventData(EventSystem.current)
        {
            position = (Vector2)target.transform.position + new Vector2(dx, 0),
            delta = new Vector2(moving, 0),
        };
        // ExecuteHierarchy tries the control, then each parent; a null result means nothing on
        // that path handles this event kind, and the call fails at once.
        Assert.NotNull(ExecuteEvents.ExecuteHierarchy(target, data, kind));
    }

    [Fact]
    public void TouchButtonsPressInsideTheirRectReleaseAnywhereAndJumpOnEnter()
    {
        ToChapter(1);
        TouchButton roll = Find(View + "Roll").GetComponent<TouchButton>();
        // A still press at the centre gives DOWN and shrinks the button to 0.8.
        Touch("Roll", ExecuteEvents.pointerDownHandler);
        Assert.Equal((ButtonState.DOWN, 0.8f), (roll.ButtonState, roll.transform.localScale.x));
        // A release 200 to the side, outside the rect, still returns the button to UP at full
        // size.
        Touch("Roll", ExecuteEvents.pointerUpHandler, 200);
        Assert.Equal((ButtonState.UP, 1f), (roll.ButtonState, roll.transform.localScale.x));
        // A moving press (delta 5) gives HELD without the shrink, while a still press 40 to the
        // side is inside the rect and gives DOWN.
        Touch("Roll", ExecuteEvents.pointerDownHandler, 40, 5);
        Assert.Equal((ButtonState.HELD, 1f), (roll.ButtonState, roll.transform.localScale.x));
        Touch("Roll", ExecuteEvents.pointerDownHandler, 40);
        Assert.Equal(ButtonState.DOWN, roll.ButtonState);
        // A press 200 to the side is outside the rect and gives NONE, so the frame that follows
        // starts no roll.
        Touch("Roll", ExecuteEvents.pointerDownHandler, 200);
        Assert.Equal((ButtonState.NONE, 1f), (roll.ButtonState, roll.transform.localScale.x));
        Engine.RunFrame(Step);
        Assert.Equal(AnimationState.idle0, Player.AnimationState);

        Transform jump = Find(View + "Jump").transform;
        // Jump acts on pointer enter rather than down, and the jump starts on the next frame.
        Touch("Jump", ExecuteEvents.pointerEnterHandler);
        Assert.Equal(0.8f, jump.localScale.x);
        Engine.RunFrame(Step);
        Assert.Equal(AnimationState.jump0, Player.AnimationState);
        Touch("Jump", ExecuteEvents.pointerExitHandler);
        Assert.Equal(1f, jump.localScale.x);
        Wait(1.5f);
        // With the view's jump reference cleared, entering the control again starts no jump and
        // must raise no error.
        FightSceneView.Instance.jump = null;
        Touch("Jump", ExecuteEvents.pointerEnterHandler);
        Engine.RunFrame(Step);
        Assert.Equal(AnimationState.idle0, Player.AnimationState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WindowBreaksOnceOnTheFirstBulletAndBulletsStartNoWave()
    {
        ToChapter(1);
        GameObject window = Engine.RootObjects.Single(o => o.name == "Window1");
        window.transform.position = new Vector3(3, 1.2f, 0);
        window.SetActive(true);
        // Holding Shoot for 1 s fires three shots (12 to 9), yet the break tone is printed exactly
        // once.
        string shots = Printed(() => Hold("Shoot", 1));
        Assert.Equal("9/0", TextAt(View + "changeWeapon/Text"));
        Assert.Single(shots.Split('\n'), l => l == "[audio] BrokenWindow");
        Assert.True(Shown("Window1/broken") && Shown("Window1/Glass2"));
        Assert.False(Find("Window1/normal").GetComponent<SpriteRenderer>().enabled);
        Assert.False(window.GetComponent<Collider2D>().enabled);
        Wait(1);
        // A second later no enemy has spawned, so bullets hitting the window start no wave.
        Assert.Empty(Enemies());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AttackRangesSeeThePlayerTurnToItAndLetItGo()
    {
        ToChapter(1);
        // The guard at x 5 faces right (localScale.x > 0), away from the player at x 0, and does
        // not see it.
        Character guard = Enemy("100", 5);
        AIGunAttacks gun = guard.GetComponent<AIGunAttacks>();
        OpponentAI ai = guard.GetComponent<OpponentAI>();
        Wait(0.2f);
        Assert.Null(gun.player);
        Assert.True(guard.transform.localScale.x > 0);
        // Once turned toward the player, the guard targets the player's transform and switches to
        // attacking.
        guard.SwitchDirection();
        Wait(0.2f);
        Assert.Same(Player.transform, gun.player);
        Assert.True(ai.isFindPlayer && ai.aiState == AIState.attacking);
        // At x -3 the player is on the guard's right, and within 0.1 s the guard turns to face it.
        guard.transform.position = new Vector3(-3, 0, 0);
        Wait(0.1f);
        Assert.True(guard.transform.localScale.x > 0);
        // At x -9 the guard loses the player, with no target and state stop.
        guard.transform.position = new Vector3(-9, 0, 0);
        Wait(0.1f);
        Assert.Null(gun.player);
        Assert.True(!ai.isFindPlayer && ai.aiState == AIState.stop);

        // Boss 1000 at x 10 does not see the player; at x -4 it does, at a distance of about 4,
        // facing right toward it.
        Character boss = Enemy("1000", 10);
        AIBossGunAttacks bossGun = boss.GetComponent<AIBossGunAttacks>();
        Wait(0.1f);
        Assert.Null(bossGun.player);
        boss.transform.position = new Vector3(-4, 0, 0);
        Wait(0.1f);
        Assert.Same(Player.transform, bossGun.player);
        Assert.Equal(4, bossGun.playerDistance, 1);
        Assert.True(boss.transform.localScale.x > 0);
        // At x -30 the boss loses the player but, unlike the guard, returns to moving.
        boss.transform.position = new Vector3(-30, 0, 0);
        Wait(0.1f);
        Assert.Null(bossGun.player);
        Assert.Equal(AIState.moving, boss.GetComponent<OpponentAI>().aiState);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UseItemOwnsSortsAndPicksGunsAddsBulletsUpToTheMaxAndHeals()
    {
        ToChapter(1);
        var items = GameData.Instance.itemDataDictionary;
        // Item 1 adds gun 1003 to the owned list, which stays sorted from the highest id down, and
        // makes it the current weapon (index 3) and the player's attack.
        Assert.Contains("[audio] PickUpGun", Printed(() => Player.UseItem(items["1"])));
        Assert.Equal(new[] { "1003", "1001", "1000" }, CustomData.Instance.dataUnion.currWeapon);
        Assert.Equal(3, ChangeGunMovement.Instance.WeaponIndex);
        Assert.Same(Gun(3), Player.Attacks);
        // This row adds gun 1002 in its sorted place, but the current weapon stays at index 3.
        Player.UseItem(new ItemData("9\tDoublePistol\t0\t2\t24\t0"));
        Assert.Equal(new[] { "1003", "1002", "1001", "1000" }, CustomData.Instance.dataUnion.currWeapon);
        Assert.Equal(3, ChangeGunMovement.Instance.WeaponIndex);
        // Item 1 again, with 1003 already owned, leaves it at 30/30 once 0.6 s have passed.
        Player.UseItem(items["1"]);
        Wait(0.6f);
        Assert.Equal("30/30", TextAt(View + "changeWeapon/Text"));
        // The pistol's stock starts at 0: four uses of item 2 reach 108 (27 each), and a fifth
        // stops at 120 rather than 135.
        for (int i = 0; i < 4; i++)
        {
            Player.UseItem(items["2"]);
        }
        Assert.Equal((12, 108), (Gun(1).CurrBulletNum, Gun(1).MaxBulletNum));
        Player.UseItem(items["2"]);
        Assert.Equal(120, Gun(1).MaxBulletNum);

        // Item 3 heals by 25 (60 to 85) and goes no higher than 100; AddBlood stops at 0 going
        // down.
        Player.UseItem(items["3"]);
        Assert.Equal(100, Player.Blood);
        Player.Blood = 60;
        Player.UseItem(items["3"]);
        Assert.Equal(85, Player.Blood);
        Player.AddBlood(-200);
        Assert.Equal(0, Player.Blood);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageThroughZeroKillsOncePerCallAndLaterHitsDoNot()
    {
        ToChapter(1);
        int lost = 0, killed = 0, dead = 0;
        EventHandler lose = (sender, args) => lost++, kill = (sender, args) => killed++;
        XJEventManager.Instance.AddListener("GameLose", lose);
        XJEventManager.Instance.AddListener("MonsterKilled", kill);
        // The listeners sit on the event manager's single instance, so they are removed even when
        // an assertion fails.
        try
        {
            Player.DeadEvent += (sender, args) => dead++;
            DamageInfo hit = new DamageInfo(null, Vector3.zero, null, null);
            Player.Blood = 10;
            // 10 - 25 leaves -15: Damage does not clamp at 0, unlike AddBlood, and crossing zero
            // fires GameLose and DeadEvent once.
            Player.Damage(hit, 25);
            Assert.Equal((-15f, 1, 1), (Player.Blood, lost, dead));
            // A dead player takes no more damage and fires nothing, but Kill fires both events
            // again.
            Player.Damage(hit, 25);
            Assert.Equal((-15f, 1, 1), (Player.Blood, lost, dead));
            Player.Kill(hit);
            Assert.Equal((2, 2), (lost, dead));
            Engine.RunFrame(Step);
            Assert.True(Shown("Canvas/LoseView"));

            Character guard = Enemy("100", 20);
            // Guard 100 has 40 blood, so 30 damage leaves 10, a fill of 10/40 = 0.25.
            guard.Damage(hit, 30);
            Assert.Equal(0.25f, Fill("EnemyBar/Blood"));
            // The second hit takes the guard to -20 and fires one MonsterKilled; the third is
            // ignored, and the bar shows 0 rather than a negative fill.
            guard.Damage(hit, 30);
            guard.Damage(hit, 30);
            Assert.Equal((-20f, 1, 0f), (guard.Blood, killed, Fill("EnemyBar/Blood")));
        }
        finally
        {
            XJEventManager.Instance.RemoveListener("GameLose", lose);
            XJEventManager.Instance.RemoveListener("MonsterKilled", kill);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageBoxHitsEachTargetOfItsTypeOnceThenGoesBackToThePool()
    {
        ToChapter(1);
        Character[] targets = { Enemy("100", 1.5f), Enemy("101", 2.5f) };
        DamageBoxData data = new DamageBoxData { targetType = TargetType.Opponent, boxType = BoxType.Square, boxSize = new Vector2(6, 4), duration = 0.3f, targetEffectId = "Blood/Blood", buffId = "", toneName = "Damaged" };
        Func<float[]> blood = () => targets.Select(t => t.Blood).ToArray();
        GameObject box = null;
        // Single needs exactly one active damage_box, so each strike must come after the previous
        // box has gone inactive.
        Action strike = () =>
        {
            DamageBox.CreateDamageBox(data, Player, new Vector3(0.5f, 1, 0), 1, Vector3.zero);
            box = Engine.RootObjects.Single(o => o.name == "damage_box" && o.activeSelf);
        };
        Assert.Contains("[audio] Damaged", Printed(() => strike()));
        GameObject first = box;
        Wait(0.2f);
        // Each target takes the attacker's pistol power (20) once per box.
        Assert.Equal(new[] { 20f, 30f }, blood());
        Assert.True(box.activeSelf);
        // 0.2 + 0.15 = 0.35 s is past the 0.3 s duration, so the box is inactive.
        Wait(0.15f);
        Assert.False(box.activeSelf);
        // The second strike reuses the same pooled object and hits each target once more: 20 to 0
        // and 30 to 10.
        strike();
        Assert.Same(first, box);
        Wait(0.2f);
        Assert.Equal(new[] { 0f, 10f }, blood());
        // TargetType.Opponent spares the attacker, so the player stays at 100.
        Assert.Equal(100, Player.Blood);
        Assert.Empty(Engine.Errors);
    }
}
