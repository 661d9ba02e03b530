/*
 * Auto-work mode: the game's interface with auto work on, alone in a scene with the objects its
 * Start screen talks to, shows the Login and Start screens from TestData instead of the live services,
 * and its start button builds and starts a cup from the test teams.
 */
using System;
using System.Reflection;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Login;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Player;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class AutoWorkTests : IDisposable
{
    private readonly SceneObjects _scene = new SceneObjects();
    private readonly string _previousData = Environment.GetEnvironmentVariable("FREEKICK_DATA");

    public AutoWorkTests()
    {
        Environment.SetEnvironmentVariable("FREEKICK_DATA", PlayerRun.NewDataFolder());
    }

    public void Dispose()
    {
        _scene.Dispose();
        Environment.SetEnvironmentVariable("FREEKICK_DATA", _previousData);
    }

    [Fact]
    public void AutoWorkShowsScreensAndStartsACupFromTestData()
    {
        _scene.Make<Camera>("Main Camera");
        _scene.Make<UIInputHandler>("UIInputHandler");
        _scene.Make<Cup>("Cup");
        GameManager.Instance = _scene.Make<GameManager>("GameManager");
        // The start button counts the cup in the statistics, which the game loads in GameManager.Initialize.
        PlayerStatisticsHandler.InitializeStatisticsData();
        var prefab = (GameObject)typeof(Scenes).GetMethod("BuildUserInterfacePrefab", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Fields.Set(prefab.GetComponent<UIController>(), "_isAutoWork", true);

        using (var log = new LogCapture())
        {
            UIController ui = _scene.Track(UnityEngine.Object.Instantiate(prefab)).GetComponent<UIController>();
            EngineHost.Frame();

            var login = Screen<LoginScreen>(ui);
            Assert.True(login.gameObject.activeSelf);
            Assert.Equal("TEST_PLAYER", Text(login, "_nameHolder"));
            Assert.Equal("TEST_NAME", Text(login, "_countryNameHolder"));

            login.Close();
            var start = Screen<StartScreen>(ui);
            Assert.True(start.gameObject.activeSelf);
            Assert.Equal("TEST_TEAM_1", Text(start, "_teamNameHolder"));
            var season = (SeasonInfoView)Fields.Get(start, "_seasonInfoView");
            Assert.Equal("SESON 3", season.NameHolder.text);
            Assert.Equal("3 DAYS LEFT", season.DaysLeftHolder.text);

            start.OnStartButtonClicked();
            Cup cup = ui.GetCup;
            Assert.Equal("TEST_TEAM_1", cup.UserTeam.Name);
            Assert.Contains(cup.UserTeam, cup.UserTeamGroup.Teams);
            Assert.Contains(cup.UserTeam, new[] { cup.CurrentUserMatch.HomeTeam, cup.CurrentUserMatch.GuestTeam });
            Assert.All(cup.AllTeams, team => Assert.StartsWith("TEST_TEAM_", team.Name));
            Assert.Equal("GROUP - MATCH 1", cup.CurrentStageInfo);
            Assert.DoesNotContain("Error:", log.Text);
        }
    }

    private static T Screen<T>(UIController ui) where T : Component
    {
        foreach (Transform child in ui.transform)
        {
            if (child.GetComponent<T>() != null)
            {
                return child.GetComponent<T>();
            }
        }
        return null;
    }

    /// <summary>The text of the first Text named so under the screen.</summary>
    private static string Text(Component screen, string holderName)
    {
        return Find(screen.transform, holderName).GetComponent<Text>().text;
    }

    private static Transform Find(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            Transform found = child.name == name && child.GetComponent<Text>() != null ? child : Find(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
