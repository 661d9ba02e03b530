/*
 * The menu screens, built with the scene data the player gives them and run in the engine stand-in
 * on the interface's test data: the rating tabs and team rows, the team pages and their indicator,
 * the start screen's ticker, and the match logic the interface hands out.
 */
using System;
using System.Linq;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.Core.UI.Screens.Rating;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using Player;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class MenuScreenTests : IDisposable
{
    private readonly SceneObjects _scene = new SceneObjects();

    public void Dispose()
    {
        _scene.Dispose();
    }

    /// <summary>
    /// An interface on auto work with its test data, kept inactive so that it starts no game.
    /// </summary>
    private UIController TestDataController()
    {
        GameObject gameObject = _scene.Track(new GameObject("UIController"));
        gameObject.SetActive(false);
        var controller = gameObject.AddComponent<UIController>();
        Fields.Set(controller, "_isAutoWork", true);
        Fields.Set(controller, "_testData", new TestData());
        return controller;
    }

    private static void Call(object target, string name)
    {
        target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, null);
    }

    [Fact]
    public void RatingScrollIndicatorComesBackOnEachTabAfterThePersonalStatistics()
    {
        var rating = _scene.Make<RatingScreen>("RatingScreen");
        GameObject indicator = ((Component)Fields.Get(rating, "_scrollBarIndicator")).gameObject;

        foreach (Action tab in new Action[] { rating.ShowPlayerRating, rating.ShowWorldRating, rating.ShowTeamRating })
        {
            rating.ShowPersonalStatistics();
            Assert.False(indicator.activeSelf);
            tab();
            Assert.True(indicator.activeSelf);
        }
    }

    [Fact]
    public void RatingShowsOnlyTheTeamsOfAShorterListWhenOpenedAgain()
    {
        UIController controller = TestDataController();
        var rating = _scene.Make<RatingScreen>("RatingScreen", r =>
        {
            ScreenData.Fill(r);
            Fields.Set(r, "_uiController", controller);
        });
        rating.Initialize();
        controller.GetData.TeamsList.RemoveRange(10, 54);

        rating.Initialize();

        var rows = (ElementInRatingView[])Fields.Get(rating, "_teamInRatingViews");
        Assert.Equal(64, rows.Length);
        Assert.Equal(10, rows.Count(row => row.gameObject.activeSelf));
    }

    [Fact]
    public void TeamSelectionIndicatorHasOneStepForEachPageOfTeams()
    {
        var teams = _scene.Make<TeamSelection>("TeamSelection", t =>
        {
            ScreenData.Fill(t);
            Fields.Set(t, "_uiController", TestDataController());
        });

        teams.Initialize();

        // The 64 test teams, eight a page.
        Assert.Equal(8, ((Transform)Fields.Get(teams, "_contentParentTransform")).childCount);
        Assert.Equal(8, ((ScrollBarStep[])Fields.Get(Fields.Get(teams, "_scrollBarIndicator"), "_scrollBarSteps")).Length);
    }

    [Fact]
    public void StartTickerFeedsTheNextPlayerEachTimeAnEntryScrollsOut()
    {
        var start = _scene.Make<StartScreen>("Start", s =>
        {
            ScreenData.Fill(s);
            Fields.Set(s, "_uiController", TestDataController());
        });
        var views = (TickerContentView[])Fields.Get(Fields.Get(start, "_ticker"), "_tickerContentViews");
        Call(start, "SignTickerEvent");
        // Each opening of the screen fills the ticker from the first player again.
        Call(start, "InitializePlayersRatingData");
        Call(start, "InitializePlayersRatingData");
        Func<int, string> shown = i => ((Text)Fields.Get(views[i], "_nameHolder")).text;
        Assert.Equal(new[] { "TEST_3", "TEST_2", "TEST_1" }, new[] { shown(0), shown(1), shown(2) });

        // The first entry stays past the left point: each check asks for more, and the fourth
        // test player is the only one left to give.
        views[0].TickerContentViewTransform.anchoredPosition = new Vector2(-1300f, 0f);
        EngineHost.Run(1f);

        Assert.Equal(new[] { "TEST_4", "TEST_2", "TEST_1" }, new[] { shown(0), shown(1), shown(2) });
    }

    [Fact]
    public void UIControllerGivesTheMatchLogicInstance()
    {
        GameObject match = _scene.Track(new GameObject("MatchLogic"));
        match.SetActive(false);
        MatchLogic previous = MatchLogic.Instance;
        MatchLogic.Instance = match.AddComponent<MatchLogic>();

        Assert.Same(MatchLogic.Instance, TestDataController().MatchLogic);
        MatchLogic.Instance = previous;
    }
}
