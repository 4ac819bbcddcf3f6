// Scene pieces that no prefab or scene root holds, tried on objects the test builds, with
// the engine calling them; each test asserts what the script's comments say it does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Builds small scenes by hand, attaches one game script to them and steps the engine with
/// GameTest's frame helpers to check what that script does, through positions, velocities, events,
/// printed text and gizmos. Make, Body, Man and Near are the shared builders and the shared check,
/// and each test ends by asserting Engine.Errors is empty, so a script that throws fails the test
/// even if its effects look right. The base constructor resets the engine before each test, so
/// objects from one test do not carry into the next.
/// </summary>
public class PieceTests : GameTest
{
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays is false, so the coordinates below are local to the parent; a null
        // parent leaves the object at root level, where Engine.RootObjects lists it.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Body<T>(GameObject go, RigidbodyType2D type, float gravity = 0) where T : Collider2D
    {
        // The Rigidbody2D is added before the collider so the collider on the same object belongs
        // to that body; gravity defaults to 0 so bodies stay put unless a test asks otherwise.
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.bodyType = type;
        body.gravityScale = gravity;
        return go.AddComponent<T>();
    }

    /// <summary>A bare character (no movements), initialized as FightSceneManager does.</summary>
    static Character Man(Action<GameObject> parts)
    {
        GameObject man = Make("man", 0, 0);
        Character character = man.AddComponent<Character>();
        // Root and feet both point at the man's own transform, and parts runs before Initialize so
        // the children and components it adds exist when Initialize is called.
        character.rootPos = character.feetPos = man.transform;
        parts(man);
        character.Initialize(CharacterType.Player, "0");
        return character;
    }

    static void Near(float x, float y, Vector3 actual)
    {
        // Only x and y are compared, each within 0.001; z is ignored.
        Assert.InRange(actual.x, x - 1e-3f, x + 1e-3f);
        Assert.InRange(actual.y, y - 1e-3f, y + 1e-3f);
    }

    [Fact]
    public void KeyBoardExtensionAsksPauseEveryFrameOfCtrlP()
    {
        Make("keys", 0, 0).AddComponent<KeyBoardExtension>();
        // With P held alone for one frame, no break is requested.
        Input.SetKey(KeyCode.P, true);
        Assert.DoesNotContain("[Debug.Break]", Printed(() => Wait(Step)));
        Input.SetKey(KeyCode.LeftControl, true);
        // With LeftControl also held, two frames give two requests; splitting on the message and
        // subtracting one counts its occurrences.
        Assert.Equal(2, Printed(() => Wait(2 * Step)).Split("[Debug.Break] pause requested").Length - 1);
    }

    [Fact]
    public void BubbleEmitterSendsABubbleEachSecondThatBurstsOnContact()
    {
        Make("ground", 0, -3).AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
        // The template sits far from the ground at 500, 500, and its name is "bubble", not
        // "bubble(Clone)", so the query below skips it.
        GameObject template = Make("bubble", 500, 500);
        Body<BoxCollider2D>(template, RigidbodyType2D.Dynamic, 1).size = new Vector2(0.4f, 0.4f);
        template.AddComponent<bubble>();
        // Emitter at x = -10 with side set; its bubble is the left one after sorting by x and must
        // move right, while the emitter at x = 10 must send its bubble left.
        bubbleEmitter right = Make("right", -10, 0).AddComponent<bubbleEmitter>();
        right.bubble = template;
        right.side = true;
        Make("left", 10, 0).AddComponent<bubbleEmitter>().bubble = template;
        Func<Rigidbody2D[]> bubbles = () => Engine.RootObjects.Where(o => o.name == "bubble(Clone)").Select(o => o.GetComponent<Rigidbody2D>()).OrderBy(b => b.transform.position.x).ToArray();

        Engine.RunFrame(Step);
        Rigidbody2D[] first = bubbles();
        Assert.Equal(2, first.Length);
        Assert.InRange(first[0].velocity.x, 2, 5);
        Assert.InRange(first[1].velocity.x, -5, -2);
        Assert.All(first, b => Assert.InRange(b.velocity.y, -20, -0.1f));
        // After 0.85 s (51 frames) both bubbles have met the ground at y = -3 and are gone; 0.2 s
        // later (12 frames, about 1.07 s in) the next pair exists.
        Wait(0.85f);
        Assert.Empty(bubbles());
        Wait(0.2f);
        Assert.Equal(2, bubbles().Length);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BodyComponentHitsPushThenTheLastMakesARagdollAndKills()
    {
        ZendaRaFramework.Create("Prefab/Framework");
        Rigidbody2D arm = null, leg = null;
        Func<float, Action<GameObject>> parts = y => go =>
        {
            go.AddComponent<Animator>();
            GameObject armObject = Make("arm", 0, y, go.transform);
            // A trigger arm with a BodyComponent at height y, plus a kinematic leg 2 below it with
            // no gravity, so the test can see the ragdoll switch both to gravity 1.
            Body<BoxCollider2D>(armObject, RigidbodyType2D.Dynamic).isTrigger = true;
            armObject.AddComponent<BodyComponent>();
            arm = armObject.GetComponent<Rigidbody2D>();
            leg = Make("leg", 0, y - 2, go.transform).AddComponent<Rigidbody2D>();
            leg.bodyType = RigidbodyType2D.Kinematic;
            leg.gravityScale = 0;
        };
        Character man = Man(parts(1));
        // The private hit counter is set to 2 only on this first character, which makes its first
        // hit a push and its second a kill.
        typeof(BodyComponent).GetField("counter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(arm.GetComponent<BodyComponent>(), 2);
        int lost = 0, dead = 0;
        EventHandler lose = (sender, args) => lost++;
        man.DeadEvent += (sender, args) => dead++;
        Func<float, GameObject> shoot = y =>
        {
            // The shot starts at x = -1.2 and moves 0.5 per frame; both boxes are 1 wide, so it
            // overlaps the arm within the two frames waited after each shot.
            GameObject shot = Make("shot", -1.2f, y);
            Body<BoxCollider2D>(shot, RigidbodyType2D.Dynamic).isTrigger = true;
            shot.AddComponent<Bullet>();
            shot.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            return shot;
        };
        // GameLose goes through the shared XJEventManager; the listener is removed in finally even
        // when an assertion fails.
        XJEventManager.Instance.AddListener("GameLose", lose);
        try
        {
            Engine.RunFrame(Step);
            GameObject first = shoot(1);
            Wait(2 * Step);
            // The first hit uses up the shot, disables the animator and pushes the arm in +x; 0.15
            // s (9 frames) later the animator is back on.
            Assert.False(first.activeSelf);
            Assert.False(man.animator.enabled);
            float push = arm.velocity.x;
            Assert.True(push > 0);
            Wait(0.15f);
            Assert.True(man.animator.enabled);
            Assert.Equal((0, 0), (lost, dead));

            GameObject last = shoot(1);
            Wait(2 * Step);
            // The killing hit leaves the shot active, throws the arm much harder than the push,
            // and fires GameLose and DeadEvent once each.
            Assert.True(last.activeSelf);
            Assert.True(arm.velocity.x > 50 * push);
            Assert.True(leg.bodyType == RigidbodyType2D.Dynamic && leg.gravityScale == 1 && arm.gravityScale == 1);
            Assert.Equal((1, 1), (lost, dead));

            // Each character keeps its own count: the first hit on a second one kills it.
            Man(parts(11)).DeadEvent += (sender, args) => dead++;
            // Lets the new character's objects run a frame before its shot arrives at y = 11.
            Engine.RunFrame(Step);
            shoot(11);
            Wait(2 * Step);
            Assert.Equal((2, 2), (lost, dead));
        }
        finally
        {
            XJEventManager.Instance.RemoveListener("GameLose", lose);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void KallerTestAnimationPinsTrackZeroAndReplaysItsState()
    {
        GameObject actor = Make("actor", 0, 0);
        SkeletonAnimation skeleton = actor.AddComponent<SkeletonAnimation>();
        skeleton.AnimationName = "run";
        Animator animator = Make("body", 0, 0, actor.transform).AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "ass_jump_left_0" } } };
        actor.AddComponent<KallerTestAnimation>();
        // A second copy with no skeleton and no animator must run without adding errors.
        Make("bare", 0, 0).AddComponent<KallerTestAnimation>();
        Wait(2 * Step);
        // Even after Play("idle"), the animator is expected to stay on its only clip while track 0
        // of the skeleton is pinned to 0.1–0.2.
        animator.Play("idle");
        Engine.RunFrame(Step);
        Spine.TrackEntry track = skeleton.state.GetCurrent(0);
        Assert.Equal(0.1f, track.AnimationStart);
        Assert.Equal(0.2f, track.AnimationEnd);
        Assert.Equal("ass_jump_left_0", animator.GetCurrentAnimatorClipInfo(0).Single().clip.name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DamageBoxGizmoOutlinesItsColliderInTheWorld()
    {
        GameObject box = Make("box", 3, 1);
        // World box: centre x = 3 + 0.5 * 2 = 4, half width 1 * 2 / 2 = 1, so x 3..5; centre y 1,
        // half height 1, so y 0..2.
        box.transform.localScale = new Vector3(2, 1, 1);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(1, 2);
        collider.offset = new Vector2(0.5f, 0);
        box.AddComponent<DamageBoxGizmo>();
        GameObject ball = Make("ball", -2, 0);
        ball.AddComponent<CircleCollider2D>().radius = 0.5f;
        ball.AddComponent<DamageBoxGizmo>().m_Color = Color.white;
        Engine.RunFrame(Step);

        List<GizmoShape> lines = Gizmos.Drawn.Where(g => g.kind == "line").ToList();
        Assert.Equal(4, lines.Count);
        Assert.All(lines, l => Assert.Equal(Color.red, l.color));
        float[][] corners = { new[] { 3f, 0 }, new[] { 5f, 0 }, new[] { 5f, 2 }, new[] { 3f, 2 } };
        // Lines run around the corners in order, line i from corner i to corner i + 1, the last
        // closing back to the first; the default colour is red.
        for (int i = 0; i < 4; i++)
        {
            Near(corners[i][0], corners[i][1], lines[i].from);
            Near(corners[(i + 1) % 4][0], corners[(i + 1) % 4][1], lines[i].to);
        }
        // A circle collider is drawn as one sphere at its centre with its radius, in the colour
        // set on the component.
        GizmoShape sphere = Gizmos.Drawn.Single(g => g.kind == "sphere");
        Near(-2, 0, sphere.from);
        Assert.Equal(0.5f, sphere.radius, 3);
        Assert.Equal(Color.white, sphere.color);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ArmTriggerDrawsItsTargetTowardWhatItTouches()
    {
        GameObject arm = Make("arm", 0, 0);
        Body<BoxCollider2D>(arm, RigidbodyType2D.Kinematic).isTrigger = true;
        arm.AddComponent<ArmTrigger>().home = arm.transform;
        Transform target = Make("target", 0, 0, arm.transform).transform;
        // The other box (default size 1) spans x 0.3..1.3 and so overlaps the arm's 0.5 half
        // width.
        GameObject other = Make("other", 0.8f, 0);
        other.AddComponent<BoxCollider2D>();
        Wait(2 * Step);
        // The asserted values match moving 10% of the remaining distance per frame once contact is
        // seen: 0.1 * 0.8 = 0.08, then 0.08 + 0.1 * 0.72 = 0.152.
        Near(0.08f, 0, target.position);
        Engine.RunFrame(Step);
        Near(0.152f, 0, target.position);
        Wait(1);
        Assert.InRange(target.position.x, 0.79f, 0.8f);
        // Once contact ends the target eases back home at the same rate: 0.9 * 0.7985 ≈ 0.719
        // after one frame, near 0 after a second.
        other.transform.position = new Vector3(20, 0, 0);
        Engine.RunFrame(Step);
        Assert.InRange(target.position.x, 0.71f, 0.72f);
        Wait(1);
        Assert.InRange(target.position.x, 0, 0.01f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FollowPartKeepsToTheDownRootBone()
    {
        Transform root = null, part = null;
        Man(go =>
        {
            // The bone is found under a child named "Down"; the part starts at 5, 5 and must snap
            // to the bone each frame.
            root = Make("root", 0, 0, Make("Down", 0, 0, go.transform).transform).transform;
            part = Make("part", 5, 5, go.transform).transform;
            part.gameObject.AddComponent<FollowPart>();
        });
        root.position = new Vector3(1, 2, 0);
        Engine.RunFrame(Step);
        Near(1, 2, part.position);
        root.position = new Vector3(-3, 0, 0);
        Engine.RunFrame(Step);
        Near(-3, 0, part.position);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PhysicsDirectionFacerMirrorsScaleAndJointLimits()
    {
        HingeJoint2D joint = null;
        PhysicsDirectionFacer facer = null;
        Character man = Man(go =>
        {
            go.transform.localScale = new Vector3(2, 1, 1);
            joint = Make("elbow", 0, 0, go.transform).AddComponent<HingeJoint2D>();
            facer = go.AddComponent<PhysicsDirectionFacer>();
            facer.revertJointObjectList = new List<RevertJointObject> { new RevertJointObject { joint = joint, lowerAngle = -30, upperAngle = 60 } };
        });
        // The first switch flips scale x from 2 to -2 and leaves the limits as listed; the second
        // restores 2 and mirrors them to (-upper, -lower) = (-60, 30).
        man.SwitchDirection();
        Assert.Equal(-2, man.transform.localScale.x);
        Assert.Equal((-30f, 60f), (joint.limits.min, joint.limits.max));
        man.SwitchDirection();
        Assert.Equal(2, man.transform.localScale.x);
        Assert.Equal((-60f, 30f), (joint.limits.min, joint.limits.max));
        // With the facer disabled, SwitchDirection no longer flips the scale.
        facer.enabled = false;
        man.SwitchDirection();
        Assert.Equal(2, man.transform.localScale.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CameraMoveFollowsItsTargetInLateUpdate()
    {
        GameObject camera = Make("camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        CameraMove move = camera.AddComponent<CameraMove>();
        move.target = Make("hero", 10, 5).transform;
        move.offset = new Vector3(0, 1, 0);
        move.followSpeed = 50;
        Engine.RunFrame(Step);
        // Goal is target plus offset, (10, 6); after one frame the camera has covered 1/60 of the
        // way from the origin, and z stays -10.
        Near(10f / 60, 6f / 60, camera.transform.position);
        Assert.Equal(-10, camera.transform.position.z);
        Wait(10);
        Assert.InRange(camera.transform.position.x, 9, 10);
        // A null target leaves the camera where it was, with no errors.
        move.target = null;
        Vector3 still = camera.transform.position;
        Wait(0.5f);
        Assert.Equal(still, camera.transform.position);
        Assert.Empty(Engine.Errors);
    }
}
