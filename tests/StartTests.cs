/*
 * The start, as a new user and then as a returning one: through the player's own scenes against the
 * server stand-in, the game boots to the Login and Start screens and keeps what it loaded. Each start
 * has a server of its own, started on the same players file, as examples/play.sh does.
 */
using System.IO;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        private static readonly string[] ToStartScreen = { "wait 0.04", "screen", "wait 3", "screen", "click LoginScreen.Close", "screen" };

        [Fact]
        public void FirstStartRegistersAndSecondStartSignsInToTheSameScreens()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            string first = PlayerRun.Play(data, players, ToStartScreen);

            Assert.Contains("screen LoadingScreen", first);
            Assert.Contains("\"loginId\"", first);
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: player1001\s+_countryNameHolder: England", first);
            Assert.Matches(@"screen Start\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: BRAZIL\s+_pointsHolder: 1000", first);
            Assert.Contains("_teamNameHolder: BRAZIL", first);
            Assert.Contains("_currentTeamNumberHolder: 1", first);
            Assert.Contains("_totalTeamsNumberHolder: 40", first);
            Assert.Contains("_nameHolder: SEASON 4", first);
            Assert.Matches(@"_daysLeftHolder: \d+ DAYS LEFT", first);
            Assert.DoesNotContain("Error:", first);
            Assert.True(File.Exists(Path.Combine(data, "Configs", "English")));
            Assert.Equal("1001", SavedDatabase.Query(data, "SELECT loginId FROM PlayerInfo"));
            Assert.Equal("8", SavedDatabase.Query(data, "SELECT COUNT(*) FROM CountrysList"));
            Assert.Equal("40", SavedDatabase.Query(data, "SELECT COUNT(*) FROM TeamsRankings"));

            string second = PlayerRun.Play(data, players, ToStartScreen);

            Assert.DoesNotContain("\"loginId\"", second);
            Assert.Contains("\"sessionId\"", second);
            // The first start sent the Play Games name with AddId; it is the identity now.
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: LocalUser\s+_countryNameHolder: England", second);
            Assert.Contains("_nameHolder: SEASON 4", second);
            Assert.DoesNotContain("Error:", second);
        }
    }
}
