/*
 * What the server's version answer decides at the start, through the player's own scenes: a
 * critical update of another build stops the start at the critical update screen, whose button
 * opens the store; a new database version downloads the dictionary again under the Loading screen,
 * the same version loads it from the local database.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class ServerVersionTests
    {
        private const string Dictionary = "\"countrysList\"";

        [Fact]
        public void ACriticalUpdateOfAnotherBuildStopsTheStartAndItsButtonOpensTheStore()
        {
            using (var server = TestServer.Start(settings =>
            {
                settings.Critical = true;
                settings.Build = 2;
            }))
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, "wait 3", "screen", "click CriticalUpdateScreen.OnUpdateButtonClicked", "wait 3", "screen");

                Assert.Contains("\"critical\":true", output);
                // The start goes no further: both times only the critical update screen shows.
                Assert.Equal(new[] { "CriticalUpdateScreen", "CriticalUpdateScreen" },
                    Regex.Matches(output, @"^screen (\w+)", RegexOptions.Multiline).Select(match => match.Groups[1].Value));
                Assert.Contains("OpenURL: market://details?id=", output);
                Assert.DoesNotContain(Dictionary, output);
                Assert.DoesNotContain("\"loginId\"", output);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void TheCriticalFlagForTheGamesOwnBuildChangesNothing()
        {
            // The player's build is 0, as the boot scene leaves it.
            using (var server = TestServer.Start(settings =>
            {
                settings.Critical = true;
                settings.Build = 0;
            }))
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, "wait 3", "screen");

                Assert.Contains("\"critical\":true", output);
                Assert.Matches(@"screen LoginScreen\s+_nameHolder: player1001", output);
                Assert.DoesNotContain("screen CriticalUpdateScreen", output);
            }
        }

        [Fact]
        public void ANewDatabaseVersionDownloadsTheDictionaryAgainAndTheSameVersionLoadsItLocally()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            string[] commands = { "wait 0.04", "screen", "wait 3", "screen" };
            PlayerRun.Play(data, players, "wait 3");

            string same = PlayerRun.Play(data, players, commands);
            string changed;
            using (var server = TestServer.Start(settings =>
            {
                settings.PlayersFile = players;
                settings.DbVersion = "2";
            }))
            {
                changed = PlayerRun.Run(data, server.Url, commands);
            }

            Assert.DoesNotContain(Dictionary, same);
            Assert.DoesNotContain("screen LoadingScreen", same);
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: LocalUser\s+_countryNameHolder: England", same);
            Assert.Contains("\"db\":\"2\"", changed);
            Assert.Contains(Dictionary, changed);
            Assert.Matches(@"^screen LoadingScreen\s", changed.Substring(changed.IndexOf("screen")));
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: LocalUser\s+_countryNameHolder: England", changed);
            Assert.DoesNotContain("Error:", same + changed);
            Assert.Equal("2", SavedDatabase.Query(data, "SELECT group_concat(baseVersion) FROM DataInfo"));
            Assert.Equal("8", SavedDatabase.Query(data, "SELECT COUNT(*) FROM CountrysList"));
        }
    }
}
