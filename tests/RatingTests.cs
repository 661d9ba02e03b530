/*
 * The ratings and the hall of fame, through the player's scenes against the server stand-in: the
 * team rating, the player rating in the country and in the world and the personal statistics, each
 * on its tab; each past season with its dates and its finalist teams and players.
 */
using System.Text.RegularExpressions;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts its own server and runs the player on a new data folder, so every test sees
    /// only what that server was started with.
    /// </summary>
    public class RatingTests
    {
        [Fact]
        public void RatingTabsShowTeamsCountryPlayersStatisticsAndWorldPlayers()
        {
            using (var server = TestServer.Start())
            {
                // The script waits, closes the login screen and opens the rating from the start
                // screen. It then dumps the screen once on opening and once after each of three
                // tab presses.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url,
                    "wait 3", "click LoginScreen.Close", "click StartScreen.OnRatingButtonClicked", "screen",
                    "press Tab1", "screen", "press Tab2", "screen", "press Tab3", "screen");

                // Splitting on the dump header leaves the text before the first dump in tabs[0],
                // so four dumps give five pieces. tabs[1] is the team tab shown on opening, and
                // tabs[2] to tabs[4] follow Tab1 to Tab3.
                string[] tabs = output.Split("screen RatingScreen");
                Assert.Equal(5, tabs.Length);
                // The ^ anchor makes the user's own rating value the first holder of the dump,
                // ahead of the list; \s+ accepts any spacing or line breaks between holders.
                Assert.Matches(@"^\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: BRAZIL\s+_pointsHolder: 1000\s+_positionHolder: 2\s+_nameHolder: GERMANY", tabs[1]);
                // Unlike the patterns, this literal needs the dump's exact form: a newline, then
                // two spaces of indentation before each holder.
                Assert.Contains("_positionHolder: 40\n  _nameHolder: AUSTRALIA\n  _pointsHolder: 64", tabs[1]);
                // England's players: the two seeded ones, then the new player.
                Assert.Matches(@"^\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: player101\s+_pointsHolder: 420\s+_positionHolder: 2\s+_nameHolder: player103\s+_pointsHolder: 310\s+_positionHolder: 3\s+_nameHolder: player1001\s+_pointsHolder: 0\s*$", tabs[2]);
                // Nine statistic values, each 0 or 0% for a new player, and no name holder at all
                // on this tab.
                Assert.Equal(9, Regex.Matches(tabs[3], @"_valueHolder: 0%?\n").Count);
                Assert.DoesNotContain("_nameHolder", tabs[3]);
                // The world tab ranks player102 second, though it is absent from the England tab;
                // the new player comes in at position 11.
                Assert.Matches(@"^\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: player101\s+_pointsHolder: 420\s+_positionHolder: 2\s+_nameHolder: player102\s+_pointsHolder: 380", tabs[4]);
                Assert.Contains("_positionHolder: 11\n  _nameHolder: player1001\n  _pointsHolder: 0", tabs[4]);
                Assert.DoesNotContain("BRAZIL", tabs[4]);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void HallOfFameShowsEachPastSeasonWithItsFinalistTeamsAndPlayers()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url,
                    "wait 3", "click LoginScreen.Close", "click StartScreen.OnHallOfFameButtonClicked", "screen", "press Tab1", "screen");

                // Two dumps give three pieces: tabs[1] is the teams tab shown on opening and
                // tabs[2] is the players tab after Tab1.
                string[] tabs = output.Split("screen HallOfFameScreen");
                Assert.Equal(3, tabs.Length);
                // The current season first, with its days left, then the finished ones.
                Assert.Matches(@"_daysLeftHolder: \d+\s+_nameHolder: SEASON 4\s+_startDateHolder: 12-01\s+_endDateHolder: \d\d-\d\d\s+" +
                    @"_nameHolder: SEASON 3\s+_startDateHolder: 09-01\s+_endDateHolder: 11-30\s+_positionHolder: 1\s+_nameHolder: GERMANY\s+_pointsHolder: 720\s+_positionHolder: 2\s+_nameHolder: ENGLAND\s+_pointsHolder: 680\s+_positionHolder: 3\s+_nameHolder: BRAZIL\s+_pointsHolder: 665\s+" +
                    @"_nameHolder: SEASON 2\s+_startDateHolder: 06-01\s+_endDateHolder: 08-31\s+_positionHolder: 1\s+_nameHolder: FRANCE[\s\S]*?" +
                    @"_nameHolder: SEASON 1\s+_startDateHolder: 03-01\s+_endDateHolder: 05-31\s+_positionHolder: 1\s+_nameHolder: BRAZIL", tabs[1]);
                // Player names show upper-cased here, unlike the rating tabs. Only seasons 3 and 2
                // are checked, and without an anchor.
                Assert.Matches(@"_nameHolder: SEASON 3\s+_startDateHolder: 09-01\s+_endDateHolder: 11-30\s+_positionHolder: 1\s+_nameHolder: PLAYER103\s+_pointsHolder: 330\s+_positionHolder: 2\s+_nameHolder: PLAYER101\s+_pointsHolder: 310\s+_positionHolder: 3\s+_nameHolder: PLAYER106\s+_pointsHolder: 275\s+" +
                    @"_nameHolder: SEASON 2\s+_startDateHolder: 06-01\s+_endDateHolder: 08-31\s+_positionHolder: 1\s+_nameHolder: PLAYER102", tabs[2]);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void HallOfFameListsTenPastSeasonsAndTheCurrentOne()
        {
            // Seasons 4 to 10 are copies of season 3; season 11 is the current one.
            var data = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(GameServerStandIn.ServerSettings.DefaultDataFile));
            // The array is a live part of data, so the edits below show up in data.ToString().
            var seasons = (Newtonsoft.Json.Linq.JArray)data["seasons"];
            // Every insertion lands at index 3 or later, so seasons[2] stays the original season
            // 3. The seven insertions for ids 4 to 10 push the current season from index 3 to
            // index 10, where the last pass renumbers it 11.
            for (int id = 4; id <= 11; id++)
            {
                if (id < 11)
                {
                    seasons.Insert(id - 1, seasons[2].DeepClone());
                }
                seasons[id - 1]["seasonId"] = id;
                // The dump shows this name upper-cased, as SEASON 11.
                seasons[id - 1]["name"] = "Season " + id;
            }
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, data.ToString());

            // The settings callback points the server at the edited copy instead of the default
            // data file.
            using (var server = TestServer.Start(settings => settings.DataFile = file))
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url,
                    "wait 3", "click LoginScreen.Close", "click StartScreen.OnHallOfFameButtonClicked", "screen");

                // Matching starts at the first hall of fame dump, so only season names from that
                // dump on are counted.
                MatchCollection names = Regex.Matches(output.Substring(output.IndexOf("screen HallOfFameScreen")), @"_nameHolder: SEASON (\d+)");
                Assert.Equal(11, names.Count);
                // Newest first: i = 0 must read 11 and i = 10 must read 1.
                for (int i = 0; i < names.Count; i++)
                {
                    Assert.Equal((11 - i).ToString(), names[i].Groups[1].Value);
                }
                Assert.DoesNotContain("Error:", output);
            }
            System.IO.File.Delete(file);
        }
    }
}
