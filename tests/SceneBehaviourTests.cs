/*
 * The scene behaviours, built as their scenes hold them and run frame by frame in the engine
 * stand-in: the turning decorations, the spline walker and decorator, the kick's root motion, the
 * stadium banners and flags, and the pawns (the kicker, the wall's animations, the test animator).
 */
using System;
using System.Reflection;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.Pawn;
using Player;
using Tests.Support;
using UnityEngine;
using Xunit;

/// <summary>
/// The engine host is shared static state, so this collection keeps these tests from running in
/// parallel.
/// </summary>
[Collection("Engine")]
public class SceneBehaviourTests : IDisposable
{
    /// <summary>
    /// Objects made or tracked through _scene are disposed after each test, because xUnit calls
    /// Dispose on the instance it creates for that test.
    /// </summary>
    private readonly SceneObjects _scene = new SceneObjects();

    public void Dispose()
    {
        _scene.Dispose();
    }

    [Fact]
    public void RotatingObjectTurnsByItsSpeedEachFrame()
    {
        var rotating = _scene.Make<RotatingObject>("Gem", r => r.mySpeed = new Vector3(0f, 10f, 0f));

        // Worked: 30° in 0.06 s, as three turns of 10°. sin 30° = 0.5 and cos 30° = 0.866 give the
        // expected forward vector.
        EngineHost.Run(0.06f);

        AssertNear(new Vector3(0.5f, 0f, 0.866f), rotating.transform.forward);
    }

    [Fact]
    public void GemSimpleRotateTurnsAboutItsUpAxisAtItsSpeedPerSecond()
    {
        var gem = _scene.Make<GemSimpleRotate>("Gem", g => g.gemRotationSpeed = 90f);

        EngineHost.Run(1f);

        // Turning 90° a second for one second moves forward from +z to +x about the up axis.
        AssertNear(new Vector3(1f, 0f, 0f), gem.transform.forward);
    }

    /// <summary>
    /// Once stops at x = 4. After 1.26 s, Loop has wrapped back near the start at 1.84, and
    /// PingPong is coming back from the end by the same 0.84, at 4 − 0.84 = 3.16.
    /// </summary>
    [Theory]
    [InlineData(SplineWalkerMode.Once, 4f)]
    [InlineData(SplineWalkerMode.Loop, 1.84f)]
    [InlineData(SplineWalkerMode.PingPong, 3.16f)]
    public void SplineWalkerStopsWrapsOrTurnsBackAtTheEnd(SplineWalkerMode mode, float expectedX)
    {
        // The blank spline runs straight from x = 1 to x = 4; one pass takes a second.
        var spline = _scene.Make<BezierSpline>("Spline");
        var walker = _scene.Make<SplineWalker>("Walker", w =>
        {
            Fields.Set(w, "_spline", spline);
            Fields.Set(w, "_duration", 1f);
            Fields.Set(w, "_mode", mode);
        });

        walker.Initialize();
        walker.StartWalking();
        EngineHost.Run(1.26f);

        // Precision 1 compares both values rounded to one decimal place.
        Assert.Equal(expectedX, walker.transform.position.x, 1);
    }

    [Fact]
    public void SplineDecoratorLaysCopiesOfItsItemsAlongTheSpline()
    {
        var spline = _scene.Make<BezierSpline>("Spline");
        Transform item = EngineHost.CreatePrefab("Lamp").transform;

        var decorator = _scene.Make<SplineDecorator>("Decorator", d =>
        {
            d.spline = spline;
            d.frequency = 2;
            // Two items at frequency 2 make four copies.
            d.items = new[] { item, item };
        });

        var copies = new System.Collections.Generic.List<float>();
        // Only children carrying the name Instantiate gives a copy of Lamp are collected; anything
        // else under the decorator is skipped.
        foreach (Transform child in decorator.transform)
        {
            if (child.name == "Lamp(Clone)")
            {
                copies.Add(child.position.x);
            }
        }
        // Open spline: four copies, the first at its start (x = 1), the last at its end (x = 4).
        Assert.Equal(new[] { 1f, 2f, 3f, 4f }, copies.ConvertAll(x => (float)Math.Round(x, 3)));
    }

    [Fact]
    public void CustomRootMotionTriggersTheKickAndStepsThroughItsPathOnePointAFrame()
    {
        var path = new Transform[3];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = _scene.Track(new GameObject("Point" + i)).transform;
            // The points sit at x = 10, 20 and 30, all at z = 50.
            path[i].position = new Vector3(10f * (i + 1), 0f, 50f);
        }

        var kicker = _scene.Track(new GameObject("Kicker"));
        // The object stays inactive while its components and the private path are set, so
        // CustomRootMotion already has the path when activation starts it up.
        kicker.SetActive(false);
        Animator animator = kicker.AddComponent<Animator>();
        var motion = kicker.AddComponent<CustomRootMotion>();
        Fields.Set(motion, "_pathTransforms", path);
        kicker.SetActive(true);

        // The kick trigger has fired on activation, before any frame runs.
        Assert.Equal("isKick", animator.LastTrigger);
        // The kicker stands on each point of the path in turn.
        AssertNear(path[0].position, kicker.transform.position);
        // One frame moves the kicker on by one point.
        EngineHost.Frame();
        AssertNear(path[1].position, kicker.transform.position);
        EngineHost.Run(0.1f);
        AssertNear(path[2].position, kicker.transform.position);
    }

    [Fact]
    public void StadiumBannersScrollAndPauseOnEachBannerUntilDeactivated()
    {
        var banners = _scene.Make<StadiumBanners>("StadiumBanners", b =>
        {
            Fields.Set(b, "_bannerMaterials", new[] { new Material(), new Material() });
            Fields.Set(b, "_dynamicModeEnabled", true);
        });
        // The materials are read back from the component, so the asserts watch the very materials
        // it animates.
        var materials = (Material[])Fields.Get(banners, "_bannerMaterials");

        banners.Activate();

        Assert.All(materials, m => Assert.Equal(0.25f, m.mainTextureScale.y));
        // Times add up. At 0.5 s the offset is partway; at 2.5 s it holds near 0.24 and is
        // unchanged at 7.5 s; by 13.5 s it has moved past 0.25.
        EngineHost.Run(0.5f);
        Assert.InRange(materials[0].mainTextureOffset.y, 0.1f, 0.15f);
        EngineHost.Run(2f);
        float held = materials[0].mainTextureOffset.y;
        Assert.Equal(0.24f, held, 2);
        EngineHost.Run(5f);
        Assert.Equal(held, materials[0].mainTextureOffset.y);
        EngineHost.Run(6f);
        Assert.True(materials[0].mainTextureOffset.y > 0.25f);

        banners.Deactivate();
        // After Deactivate, the second material's offset must stay put for a further second.
        float stopped = materials[1].mainTextureOffset.y;
        EngineHost.Run(1f);
        Assert.Equal(stopped, materials[1].mainTextureOffset.y);
    }

    [Fact]
    public void StadiumFlagsPutEachTeamsFlagOnItsSidesHolders()
    {
        // Two home holders and one guest holder. Each starts with a texture, so a null afterwards
        // shows it was overwritten.
        var home = new[] { MakeFlagHolder("Home0"), MakeFlagHolder("Home1") };
        var guest = new[] { MakeFlagHolder("Guest0") };
        _scene.Make<StadiumFlags>("StadiumFlags", f =>
        {
            Fields.Set(f, "_homeTeamFlagHolders", new System.Collections.Generic.List<MeshRenderer>(home));
            Fields.Set(f, "_guestTeamFlagHolders", new System.Collections.Generic.List<MeshRenderer>(guest));
        });

        InMatchVisuals.SetTeamFlagsTextures(7, 12);

        // The flag art is not on disk, so each holder gets what Resources gives for its team: none.
        Assert.Null(Resources.Load("Flags/Flag_7"));
        Assert.All(home, h => Assert.Null(h.material.mainTexture));
        Assert.All(guest, g => Assert.Null(g.material.mainTexture));
    }

    [Fact]
    public void KickerStandsBehindTheBallFacingItAndKicksOnTheAITurn()
    {
        Transform ball = MakeBall();
        PawnController kicker = MakeKicker();
        // The private animator is read back so its last trigger can be checked.
        var animator = (Animator)Fields.Get(kicker, "_animator");

        kicker.Initialize();
        Raise("OnAITurn");

        Vector3 toBall = ball.position - kicker.transform.position;
        // The kicker ends more than 3 units short of the ball in z and faces it to within about
        // 8°, since cos 8° ≈ 0.99.
        Assert.True(toBall.z > 3f);
        Assert.True(Vector3.Dot(kicker.transform.forward, toBall.normalized) > 0.99f);
        // No kick comes in the first 1.7 s. By 1.9 s the kick trigger has fired and the kicker has
        // moved.
        EngineHost.Run(1.7f);
        Assert.Null(animator.LastTrigger);
        Vector3 before = kicker.transform.position;
        EngineHost.Run(0.2f);
        Assert.Equal("KickStateMachine", animator.LastTrigger);
        Assert.NotEqual(before, kicker.transform.position);
    }

    [Fact]
    public void KickerWaitsForTheUsersSwipeOnTheUsersTurn()
    {
        MakeBall();
        PawnController kicker = MakeKicker();
        var animator = (Animator)Fields.Get(kicker, "_animator");
        _scene.Make<GoalDetermine>("GoalDetermine");
        kicker.Initialize();

        Raise("OnUserTurn");
        EngineHost.Run(3f);
        // On the user's turn nothing kicks without a swipe, even after 3 s.
        Assert.Null(animator.LastTrigger);

        // The static flag is raised only around the swipe and lowered in finally, so it is false
        // again for later tests even if Swipe throws.
        StrikeController.StrikeIsAllowed = true;
        try
        {
            Shoot.share.Swipe(2f, 0.5f);
        }
        finally
        {
            StrikeController.StrikeIsAllowed = false;
        }
        // The kick trigger comes between 0.9 s and 1.1 s after the swipe.
        EngineHost.Run(0.9f);
        Assert.Null(animator.LastTrigger);
        EngineHost.Run(0.2f);
        Assert.Equal("KickStateMachine", animator.LastTrigger);
    }

    [Fact]
    public void WallPawnPlaysReadyAndBallReactionVariantsAndEveryPawnStrikesPoses()
    {
        Animator animator = null;
        var pawn = _scene.Make<PawnAnimatorControllerManager>("WallPawn", p =>
        {
            animator = p.GetComponent<Animator>();
            Fields.Set(p, "_pawnRole", PawnRole.WallDefender);
        });
        pawn.Initialize();

        pawn.SetAction(PawnStatus.Idle, PawnFinalStatus.Default);
        // Idle sets no trigger.
        Assert.Null(animator.LastTrigger);
        var readyIndices = new System.Collections.Generic.HashSet<int>();
        // Three Ready calls must give three different indices, since the set must end up holding
        // 0, 1 and 2.
        for (int i = 0; i < 3; i++)
        {
            pawn.SetAction(PawnStatus.Ready, PawnFinalStatus.Default);
            Assert.Equal("isReady", animator.LastTrigger);
            readyIndices.Add(animator.GetInteger("readyIndex"));
        }
        Assert.Equal(new[] { 0, 1, 2 }, new System.Collections.Generic.SortedSet<int>(readyIndices));
        pawn.SetAction(PawnStatus.BallReaction, PawnFinalStatus.Default);
        Assert.Equal("isBallReaction", animator.LastTrigger);
        Assert.InRange(animator.GetInteger("ballReactionIndex"), 0, 2);
        // A final reaction, here a win, goes through the same ball reaction trigger.
        pawn.SetAction(PawnStatus.FinalReaction, PawnFinalStatus.Win);
        Assert.Equal("isBallReaction", animator.LastTrigger);

        pawn.SetPosingAction(PawnPosingType.Happy);
        Assert.Equal("isHappy", animator.LastTrigger);
        Assert.InRange(animator.GetInteger("happyIndex"), 0, 4);
        pawn.SetPosingAction(PawnPosingType.Sad);
        Assert.Equal("isSad", animator.LastTrigger);
        pawn.SetPosingAction(PawnPosingType.WarmUp);
        Assert.Equal("isWarmUp", animator.LastTrigger);
        Assert.InRange(animator.GetInteger("warmUpIndex"), 0, 2);
    }

    [Fact]
    public void ForwardPawnTakesNoWallAction()
    {
        Animator animator = null;
        // No role is set, so the pawn keeps its default role, and Ready then sets no trigger.
        var pawn = _scene.Make<PawnAnimatorControllerManager>("Forward", p => animator = p.GetComponent<Animator>());
        pawn.Initialize();

        pawn.SetAction(PawnStatus.Ready, PawnFinalStatus.Default);

        Assert.Null(animator.LastTrigger);
    }

    [Fact]
    public void TestAnimatorCyclesReadyAndBallReaction()
    {
        Animator animator = null;
        var pawn = _scene.Make<PawnAnimatorControllerManager>("WallPawn", p =>
        {
            animator = p.GetComponent<Animator>();
            Fields.Set(p, "_pawnRole", PawnRole.WallDefender);
        });
        // LogCapture collects the log output while the test animator runs, for the counts below.
        using (var log = new LogCapture())
        {
            // The test animator drives the wall pawn made above through its private controller
            // field.
            _scene.Make<TestAnimator>("TestAnimator", t => Fields.Set(t, "_controller", pawn));

            // The first Ready comes between 9.9 s and 10.1 s, the ball reaction by 15.1 s and
            // Ready again by 26.1 s. By then the log holds two Ready actions and one ball
            // reaction.
            EngineHost.Run(9.9f);
            Assert.Null(animator.LastTrigger);
            EngineHost.Run(0.2f);
            Assert.Equal("isReady", animator.LastTrigger);
            EngineHost.Run(5f);
            Assert.Equal("isBallReaction", animator.LastTrigger);
            EngineHost.Run(11f);
            Assert.Equal("isReady", animator.LastTrigger);
            Assert.Equal(2, Count(log.Text, "PawnStatus.Ready"));
            Assert.Equal(1, Count(log.Text, "PawnStatus.BallReaction"));
        }
    }

    private MeshRenderer MakeFlagHolder(string name)
    {
        var holder = _scene.Track(new GameObject(name)).AddComponent<MeshRenderer>();
        holder.material.mainTexture = new Texture2D();
        return holder;
    }

    private Transform MakeBall()
    {
        // The ball is Shoot's _ball object, given a Ball component before reset is called. The
        // static Ball.BallTransform is what gets returned.
        var shoot = _scene.Make<Shoot>("Shoot");
        shoot._ball.AddComponent<Ball>();
        shoot.reset(0.5f, -20f);
        return Ball.BallTransform;
    }

    /// <summary>The kicker as the game scene holds it: its animator, and the walker that carries it along a spline.</summary>
    private PawnController MakeKicker()
    {
        var spline = _scene.Make<BezierSpline>("KickSpline");
        var gameObject = _scene.Track(new GameObject("Kicker"));
        // The object stays inactive while the private fields are set, as in the root motion test,
        // so the components have their spline and animator on activation.
        gameObject.SetActive(false);
        Animator animator = gameObject.AddComponent<Animator>();
        var walker = gameObject.AddComponent<SplineWalker>();
        Fields.Set(walker, "_spline", spline);
        Fields.Set(walker, "_duration", 1f);
        var kicker = gameObject.AddComponent<PawnController>();
        Fields.Set(kicker, "_animator", animator);
        Fields.Set(kicker, "_splineWalker", walker);
        gameObject.SetActive(true);
        return kicker;
    }

    /// <summary>Raises one of MatchLogic's turn events, as the match does when a turn begins.</summary>
    private static void Raise(string eventName)
    {
        // A static event declared in MatchLogic keeps its delegate in a private static field of
        // the same name; invoking that delegate calls each subscriber in turn.
        var handler = (Action)typeof(MatchLogic).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        handler();
    }

    private static int Count(string text, string part)
    {
        // Splitting gives one more piece than there are matches: "aPbPc" split on "P" gives three
        // pieces, so the count is 2.
        return text.Split(part).Length - 1;
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Passes when the two vectors lie within 0.01 of each other.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
    }

    [Fact]
    public void ASecondGameManagerDestroysItselfWithoutSubscribingToTheCupEvents()
    {
        // The OnCupStarted delegate is read before and after, so any subscription the second
        // manager added would change it.
        FieldInfo cupStarted = typeof(Cup).GetField("OnCupStarted", BindingFlags.NonPublic | BindingFlags.Static);
        object before = cupStarted.GetValue(null);
        GameManager.Instance = _scene.Make<GameManager>("GameManager");
        var second = _scene.Make<GameManager>("SecondGameManager");

        second.Initialize();
        EngineHost.Frame();
        // Resetting the static instance keeps it from leaking into later tests.
        GameManager.Instance = null;

        // UnityEngine.Object's == treats a destroyed object as null, so this checks that the
        // second manager destroyed itself within the frame.
        Assert.True(second == null);
        Assert.Equal(before, cupStarted.GetValue(null));
    }
}
