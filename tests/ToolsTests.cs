/*
 * The tools and side objects, built as their scenes hold them and run in the engine stand-in: the
 * cross-promotion banner, loading scenes by button, the socket test, the Photon connection, the
 * shot replay, the legacy menu with its highlight settings, and the vector converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.A_Flick_Football.Scripts.Utils;
using Assets.Content.Scripts.System.PhotonManager;
using JsonDotNet.Extras.CustomConverters;
using Newtonsoft.Json;
using Player;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test here goes through the shared engine and the process-wide FREEKICK_ variables, so the
/// class joins the "Engine" collection, whose tests xUnit never runs in parallel with each other.
/// </summary>
[Collection("Engine")]
public class ToolsTests : IDisposable
{
    /// <summary>
    /// The address the promo is given; the click tests expect it right after "OpenURL: " in the
    /// log.
    /// </summary>
    private const string PromoUrl = "https://promo.example/other-game";

    /// <summary>
    /// Holds the objects each test makes through Make or hands to Track, and is disposed after
    /// every test.
    /// </summary>
    private readonly SceneObjects _scene = new SceneObjects();
    /// <summary>
    /// Field initialisers run before the constructor body, so this captures the value from before
    /// the test replaced it, and Dispose puts it back.
    /// </summary>
    private readonly string _previousData = Environment.GetEnvironmentVariable("FREEKICK_DATA");

    /// <summary>
    /// A fresh save folder for each test, so the cross-promotion sees a first start.
    /// </summary>
    public ToolsTests()
    {
        // xUnit builds a new instance of the class for each test, so this constructor and Dispose
        // bracket every single test.
        Environment.SetEnvironmentVariable("FREEKICK_DATA", PlayerRun.NewDataFolder());
    }

    public void Dispose()
    {
        // The scene objects are disposed before the data folder variable is restored.
        _scene.Dispose();
        Environment.SetEnvironmentVariable("FREEKICK_DATA", _previousData);
    }

    [Fact]
    public void CrossPromoShowsItsBannerOnTheFirstStartOnlyAndClicksOpenItsAddress()
    {
        // Collects the engine log as text so that the promo's event and OpenURL lines can be
        // checked.
        using (var log = new LogCapture())
        {
            GameObject banner, icon, covered;
            CrossPromo promo = MakeCrossPromo(out banner, out icon, out covered);
            // One frame lets the promo run its start logic, which decides between the banner and
            // the covered objects.
            EngineHost.Frame();

            // MakeCrossPromo left the banner inactive, so an active banner here means the promo
            // turned it on for a first start.
            Assert.True(banner.activeSelf);
            Assert.False(covered.activeSelf);

            // Each click should log its Firebase event line directly followed by an OpenURL line
            // with the configured address.
            promo.OnIconClick();
            promo.OnBannerClick();

            Assert.False(banner.activeSelf);
            Assert.True(covered.activeSelf);
            // Removing "\r" lets the "\n" in the expected text match whatever line ending the log
            // uses.
            Assert.Contains("Firebase event: crosspromo_icon_click\nOpenURL: " + PromoUrl, log.Text.Replace("\r", ""));
            Assert.Contains("Firebase event: crosspromo_banner_click\nOpenURL: " + PromoUrl, log.Text.Replace("\r", ""));

            // Unity's Destroy is deferred, so a frame runs before a second promo is made in the
            // same data folder, which it should see as a later start.
            UnityEngine.Object.Destroy(promo.gameObject);
            EngineHost.Frame();
            promo = MakeCrossPromo(out banner, out icon, out covered);
            EngineHost.Frame();

            // On the later start the banner stays hidden, the covered objects stay shown and the
            // icon remains available.
            Assert.False(banner.activeSelf);
            Assert.True(covered.activeSelf);
            Assert.True(icon.activeSelf);
        }
    }

    [Fact]
    public void CrossPromoBannerCloseHidesItAndLogsTheClose()
    {
        using (var log = new LogCapture())
        {
            GameObject banner, icon, covered;
            CrossPromo promo = MakeCrossPromo(out banner, out icon, out covered);
            EngineHost.Frame();

            // Closing hides the banner and logs its own event, but unlike the clicks it must open
            // no address.
            promo.OnBannerClose();

            Assert.False(banner.activeSelf);
            Assert.True(covered.activeSelf);
            Assert.Contains("Firebase event: crosspromo_banner_close", log.Text);
            Assert.DoesNotContain("OpenURL", log.Text);
        }
    }

    [Fact]
    public void LoadSceneLoadsARegisteredSceneByName()
    {
        // Registers a scene named "Arena" whose builder makes one object, ArenaGround, to show
        // that the load happened.
        EngineHost.RegisterScene("Arena", () => new GameObject("ArenaGround"));
        var loader = _scene.Make<LoadScene>("Loader");

        loader.LoadSceneName("Arena");
        EngineHost.Frame();

        // Unity's overloaded == reports a destroyed object as null, so this proves loading the
        // scene removed the loader.
        Assert.True(loader == null);
        // Single fails if the ground is missing or built twice; it is then tracked because it was
        // not made through _scene.
        var ground = (Transform)UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Single(t => t.name == "ArenaGround");
        _scene.Track(ground.gameObject);
    }

    [Fact]
    public void LoadSceneOnClickReportsItsDemoSceneAsUnknown()
    {
        var loader = _scene.Make<LoadSceneOnClick>("DemoLoader");
        using (var log = new LogCapture())
        {
            loader.LoadSceneDemo1();
            EngineHost.Frame();

            // "SparklesDemo1" is not registered, so loading it only logs this error and leaves the
            // current scene, and the loader, in place.
            Assert.Contains("Error: Scene 'SparklesDemo1' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.", log.Text);
            Assert.True(loader != null);
        }
    }

    [Fact]
    public void TestRootSendsTestDataToTheSocketServerAndLogsTheAnswer()
    {
        // Port 0 asks for any free port; the port actually bound is read back from
        // server.SocketPort.
        using (var server = TestServer.Start(settings => settings.SocketPort = 0))
        using (var log = new LogCapture())
        {
            WithSocketSettings(server.SocketPort, () =>
            {
                _scene.Make<TestRoot>("TestRoot");
                EngineHost.Frame();

                // The answer arrives asynchronously, so WaitFor polls the log, and the log text
                // becomes the failure message.
                Assert.True(log.WaitFor("[TestRoot][TestResponce]data = TestData"), log.Text);
                Assert.Contains("[SocketRequestManager][SocketConnect]Sent: TestData", log.Text);
            });
        }
    }

    [Fact]
    public void TestRootWithNoSocketServerLogsTheErrorAndGetsAnEmptyAnswer()
    {
        // Binding to port 0 and stopping at once yields a port on which nothing is listening, so
        // the connection is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using (var log = new LogCapture())
        {
            WithSocketSettings(closedPort, () =>
            {
                _scene.Make<TestRoot>("TestRoot");
                EngineHost.Frame();

                // An empty answer shows up as "data = " followed directly by a line break.
                Assert.True(log.WaitFor("[TestRoot][TestResponce]data = " + Environment.NewLine), log.Text);
                Assert.Contains("Error: [SocketRequestManager][SocketConnect]SocketException", log.Text);
            });
        }
    }

    [Fact]
    public void NetworckControllerConnectsThroughPhotonAndJoinsRoom1()
    {
        using (var log = new LogCapture())
        {
            _scene.Make<NetworckController>("NetworckController");

            // Advances engine time by 0.2 seconds, long enough for the chain of connection,
            // master, lobby and room callbacks logged below.
            EngineHost.Run(0.2f);

            string text = log.Text;
            Assert.Contains("[NetworckController][CheckNetworckConnection]State: ConnectingToMasterserver", text);
            Assert.Contains("[NetworckController][OnConnectedToMaster]Enter Method", text);
            Assert.Contains("[NetworckController][OnJoinedLobby]Enter Method", text);
            Assert.Contains("Photon: joined room room1", text);
            Assert.Contains("[NetworckController][OnJoineRoom]Enter Method", text);
            Assert.True(PhotonNetwork.connected);
            Assert.Equal(ClientState.Joined, PhotonNetwork.connectionStateDetailed);
        }
    }

    [Fact]
    public void RecordDebugReplaysTheLastShotFromItsRecordedBallSpotAndStops()
    {
        // Builds the objects the shot and its replay work with, as the match scene holds them.
        var shoot = _scene.Make<Shoot>("Shoot");
        _scene.Make<GoalDetermine>("GoalDetermine");
        _scene.Make<ShootRecord>("ShootRecord");
        _scene.Make<GoalKeeperRecord>("GoalKeeperRecord");
        _scene.Make<DemoShoot>("DemoShoot");
        _scene.Make<CameraManager>("CameraManager");
        var recordDebug = _scene.Make<RecordDebug>("RecordDebug");
        // Puts the ball at x 3, z -20, the spot the shot below should record.
        shoot.reset(3f, -20f);
        // The static strike permission is opened only for the swipe and shut in finally, so a
        // throwing Swipe can't leave it open for later tests.
        StrikeController.StrikeIsAllowed = true;
        try
        {
            shoot.Swipe(2f, 0.5f);
        }
        finally
        {
            StrikeController.StrikeIsAllowed = false;
        }
        // Moves the ball elsewhere, so the checks below can only pass if Replay restores the
        // recorded spot of 3 and -20.
        shoot.reset(-1f, -25f);

        recordDebug.Replay();

        Assert.Equal(3f, shoot.BallPositionX);
        Assert.Equal(-20f, shoot.BallPositionZ);
        // The replay flag is still off right after Replay and is on once 1.05 seconds of engine
        // time have passed.
        Assert.False(ShootRecord.share.shouldReplay);
        EngineHost.Run(1.05f);
        Assert.True(ShootRecord.share.shouldReplay);
        recordDebug.StopReplay();
        Assert.False(ShootRecord.share.shouldReplay);
    }

    [Fact]
    public void OldUIControllerShowsExactlyThePanelAskedFor()
    {
        // Each name gives a field, "_" plus the name with a lowercase first letter plus "Screen"
        // (FriendlyMatch gives _friendlyMatchScreen), and a method such as
        // ShowFriendlyMatchScreen.
        string[] panels =
        {
            "Start", "FriendlyMatch", "CupSelection", "LeageSelection", "LeageMain", "TeamSelection", "Options", "NextMatch",
            "GroupStage", "PlayOff", "Store", "FinalMatch", "Lose", "Won", "SecondPlace", "LeageMatchResult"
        };
        var screens = new UIScreen[panels.Length];
        var menu = _scene.Make<OldUIController>("OldUIController", controller =>
        {
            for (int i = 0; i < panels.Length; i++)
            {
                screens[i] = MakeChild<UIScreen>(controller.gameObject, panels[i] + "Screen");
                // Each screen's id is its index, matching its position in the _screens array set
                // below.
                Fields.Set(screens[i], "_id", i);
                Fields.Set(controller, "_" + char.ToLower(panels[i][0]) + panels[i].Substring(1) + "Screen", screens[i]);
            }
            Fields.Set(controller, "_screens", screens);
        });
        var gameManager = _scene.Make<GameManager>("GameManager");

        for (int i = 0; i < panels.Length; i++)
        {
            // GetMethod returns null for a missing Show method, so Invoke then throws and fails
            // the test.
            typeof(OldUIController).GetMethod("Show" + panels[i] + "Screen").Invoke(menu, null);
            // For panel i exactly one screen, screen i, may be active.
            for (int j = 0; j < panels.Length; j++)
            {
                Assert.Equal(i == j, screens[j].gameObject.activeSelf);
            }
        }
        // The game manager's route must end with only the LeageSelection screen active.
        gameManager.GoToLeageSelection();
        for (int j = 0; j < panels.Length; j++)
        {
            Assert.Equal(panels[j] == "LeageSelection", screens[j].gameObject.activeSelf);
        }
    }

    [Fact]
    public void HighlightSettingsServeMatchViewAndTeamInGroupView()
    {
        // The menu controller holds the colours and default icon that the views below take when
        // highlighted or reset.
        var highlight = new Color(1f, 0.8f, 0f, 1f);
        var normal = new Color(1f, 1f, 1f, 1f);
        var defaultIcon = new Sprite();
        _scene.Make<OldUIController>("OldUIController", controller =>
        {
            Fields.Set(controller, "_highlightColor", highlight);
            Fields.Set(controller, "_defaultColor", normal);
            Fields.Set(controller, "_defaultIcon", defaultIcon);
        });
        var match = _scene.Make<MatchView>("MatchView");
        var home = (Text)Fields.Get(match, "_homeTeamNameHolder");
        var guest = (Text)Fields.Get(match, "_guestTeamNameHolder");

        // Highlighting side 1 must also return side 0 to the normal colour, so only one side is
        // highlighted at a time.
        match.Highlight(0);
        Assert.Equal(highlight, home.color);
        match.Highlight(1);
        Assert.Equal(normal, home.color);
        Assert.Equal(highlight, guest.color);
        match.UnHighlight(1);
        Assert.Equal(normal, guest.color);
        match.Reset();
        // Same checks the reference, so Reset must put back the exact sprite the controller holds.
        Assert.Same(defaultIcon, ((Image)Fields.Get(match, "_homeTeamIconHolder")).sprite);

        TeamInGroupView team = _scene.Make<GroupView>("GroupView").TeamsInGroup[0];
        var name = (Text)Fields.Get(team, "_nameHolder");
        // From a base size of 30 the highlight is expected to give 90, and to scale the icon to
        // 1.2, with three decimal places of precision.
        name.fontSize = 30;
        var icon = (Image)Fields.Get(team, "_iconHolder");
        // Only this label is listed as highlightable, so only it changes colour and size.
        Fields.Set(team, "_highlightableTextHolders", new[] { name });

        team.Highlight(0);
        Assert.Equal(highlight, name.color);
        Assert.Equal(90, name.fontSize);
        Assert.Equal(1.2f, icon.rectTransform.localScale.x, 3);
        team.UnHighlight(0);
        Assert.Equal(normal, name.color);
        Assert.Equal(30, name.fontSize);
        Assert.Equal(1f, icon.rectTransform.localScale.x, 3);
    }

    [Fact]
    public void VectorConvertersWriteTheComponentKeysFirst()
    {
        // Json.NET uses the first converter in the list whose CanConvert accepts the value's type.
        var converters = new JsonConverter[] { new Vector2Converter(), new Vector3Converter(), new Vector4Converter() };

        // A "Keys" array naming the components comes first, then each component; Json.NET writes
        // floats with a decimal point, so 1f becomes 1.0.
        Assert.Equal("{\"Keys\":[\"x\",\"y\"],\"x\":1.0,\"y\":2.0}", JsonConvert.SerializeObject(new Vector2(1f, 2f), converters));
        Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":1.0,\"y\":2.0,\"z\":3.0}", JsonConvert.SerializeObject(new Vector3(1f, 2f, 3f), converters));
        Assert.Equal("{\"Keys\":[\"x\",\"y\",\"z\",\"w\"],\"x\":1.0,\"y\":2.0,\"z\":3.0,\"w\":4.0}", JsonConvert.SerializeObject(new Vector4 { x = 1f, y = 2f, z = 3f, w = 4f }, converters));
    }

    /// <summary>
    /// C# doesn't let a lambda assign out parameters, so the setup callback fills locals, which are
    /// copied to the out parameters afterwards.
    /// </summary>
    private CrossPromo MakeCrossPromo(out GameObject banner, out GameObject icon, out GameObject covered)
    {
        GameObject bannerObject = null, iconObject = null, coveredObject = null;
        CrossPromo promo = _scene.Make<CrossPromo>("CrossPromo", p =>
        {
            bannerObject = (GameObject)Fields.Get(p, "_bannerGameObject");
            // Starting the banner inactive lets the tests tell whether the promo itself chose to
            // show it.
            bannerObject.SetActive(false);
            iconObject = (GameObject)Fields.Get(p, "_iconGameObject");
            // Stands for the menu buttons the promo hides while the banner is up, and is tracked
            // so it is disposed with the scene.
            coveredObject = _scene.Track(new GameObject("MenuButtons"));
            Fields.Set(p, "_hiddenGameObjects", new[] { coveredObject });
            Fields.Set(p, "_url", PromoUrl);
        });
        banner = bannerObject;
        icon = iconObject;
        covered = coveredObject;
        return promo;
    }

    private static T MakeChild<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        // Parenting puts each screen under the controller's object in the hierarchy.
        child.transform.SetParent(parent.transform);
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Points the socket settings at the loopback address and the given port for the duration of
    /// run, then deletes both variables (SetEnvironmentVariable with null removes a variable)
    /// rather than restoring earlier values.
    /// </summary>
    private static void WithSocketSettings(int port, Action run)
    {
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("FREEKICK_SOCKET_PORT", port.ToString());
        try
        {
            run();
        }
        finally
        {
            Environment.SetEnvironmentVariable("FREEKICK_SOCKET_HOST", null);
            Environment.SetEnvironmentVariable("FREEKICK_SOCKET_PORT", null);
        }
    }

    /// <summary>
    /// A cell without highlight backgrounds resets, and clearing a row that is not highlighted
    /// keeps its font size.
    /// </summary>
    [Fact]
    public void ClearingACellWithoutBackgroundsOrARowNotHighlightedLeavesThemAsTheyAre()
    {
        _scene.Make<OldUIController>("OldUIController");
        var match = _scene.Make<MatchView>("MatchView", view =>
        {
            // Both highlight backgrounds are removed, so HighlightBackground and Reset must cope
            // with them being absent.
            Fields.Set(view, "_homeTeamHighlightedBackground", null);
            Fields.Set(view, "_guestTeamHighlightedBackground", null);
        });
        match.HighlightBackground(1);
        match.Reset();
        // After Reset the guest score shows "-".
        Assert.Equal("-", ((Text)Fields.Get(match, "_guestScoreHolder")).text);

        TeamInGroupView team = _scene.Make<GroupView>("GroupView").TeamsInGroup[0];
        var name = (Text)Fields.Get(team, "_nameHolder");
        name.fontSize = 30;
        Fields.Set(team, "_highlightableTextHolders", new[] { name });
        // Calling UnHighlight twice on a row that was never highlighted must keep its font size at
        // 30.
        team.UnHighlight(0);
        team.UnHighlight(0);
        Assert.Equal(30, name.fontSize);
    }
}
