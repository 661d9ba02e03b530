/*
 * Auto-work mode from its own start, without the server: the interface with auto work on shows the
 * Login and Start screens from TestData instead of the live services, and its start button builds,
 * saves and shows a cup of the test teams.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Tests.Support;
using Xunit;

public class AutoWorkTests
{
    [Fact]
    public void AutoWorkShowsScreensAndStartsACupFromTestData()
    {
        string data = PlayerRun.NewDataFolder();
        string output = PlayerRun.RunAutoWork(data, "wait 3", "screen", "click LoginScreen.Close", "screen",
            "click StartScreen.OnStartButtonClicked", "screen");

        Assert.Contains("screen LoginScreen\n  _nameHolder: TEST_PLAYER\n  _countryNameHolder: TEST_NAME\n", output);
        Assert.Contains("screen Start\n", output);
        Assert.Contains("  _teamNameHolder: TEST_TEAM_1\n", output);
        Assert.Contains("  _daysLeftHolder: 3 DAYS LEFT\n  _nameHolder: SESON 3\n", output);
        Assert.EndsWith("screen GroupStage\n", output);
        Assert.DoesNotContain("Error:", output);
#pragma warning disable SYSLIB0011
        using (var file = File.OpenRead(data + "Freekick2017" + DataFileNames.CupDataFileName))
        {
            var cup = (CupData)new BinaryFormatter().Deserialize(file);
            Assert.Equal("TEST_TEAM_1", cup.UserTeam.Name);
            Assert.All(cup.AllTeams, team => Assert.StartsWith("TEST_TEAM_", team.Name));
        }
#pragma warning restore SYSLIB0011
    }
}
