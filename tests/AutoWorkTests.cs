/*
 * Auto-work mode from its own start, without the server: the interface with auto work on shows the
 * Login and Start screens from TestData instead of the live services, and its start button builds
 * and shows a cup of the test teams, on to the next match.
 */
using Tests.Support;
using Xunit;

public class AutoWorkTests
{
    [Fact]
    public void AutoWorkShowsScreensAndStartsACupFromTestData()
    {
        string output = PlayerRun.RunAutoWork(PlayerRun.NewDataFolder(), "wait 3", "screen",
            "click LoginScreen.Close", "screen", "click StartScreen.OnStartButtonClicked", "screen",
            "press _startPlayOffButton", "screen");

        Assert.Contains("screen LoginScreen\n  _nameHolder: TEST_PLAYER\n  _countryNameHolder: TEST_NAME\n", output);
        Assert.Contains("screen Start\n", output);
        Assert.Contains("  _teamNameHolder: TEST_TEAM_1\n", output);
        Assert.Contains("  _daysLeftHolder: 3 DAYS LEFT\n  _nameHolder: SESON 3\n", output);
        Assert.Matches("screen GroupStage\nscreen NextMatch\n  _homeTeamNameHolder: TEST_TEAM_\\d+\n"
            + "  _guestTeamNameHolder: TEST_TEAM_\\d+\n  _commonMatchTitle: GROUP - MATCH 1\n", output);
        Assert.DoesNotContain("Error:", output);
    }
}
