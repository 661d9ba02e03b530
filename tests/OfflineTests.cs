/*
 * Without the server and when it asks for more, through the player's own scenes: a start after an
 * online one goes on from the local database and queues a match's points; a first start offline
 * shows the no-internet screen and its refresh runs the start once the server is up; offline the
 * game asks the server every 10 seconds until it answers; an expired session signs in again; the
 * rankings reload every two minutes under the quick loading screen. A country change that meets
 * an expired session is sent again after the sign-in; offline, the country players come from the
 * last online load; offline again after the server came back, the game asks again.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using GameServerStandIn;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test builds its own data folder, so nothing saved by one test reaches another; only
    /// the tests here that pass a players file between their two servers share an identity across
    /// runs.
    /// </summary>
    public class OfflineTests
    {
        /// <summary>
        /// The prefix the game's log writes when a request fails; the tests look for it or count it
        /// to tell how many requests were tried while the server was down.
        /// </summary>
        private const string RequestFailed = "Error: [RequestManager][RequestCoroutine]ERROR:";

        /// <summary>
        /// Waits for start-up, dumps the login screen, closes it and dumps the Start screen it
        /// leads to, so the output holds both screens in that order.
        /// </summary>
        private static readonly string[] ToStartScreen = { "wait 3", "screen", "click LoginScreen.Close", "screen" };

        /// <summary>
        /// From the Start screen through a won first match (3-0) of a new cup.
        /// </summary>
        private static readonly string[] WonFirstMatch = Journey.ToFirstMatch.Skip(2)
            .Concat(Journey.FirstMatch(Journey.Goal)).Concat(new[] { "screen" }).ToArray();

        /// <summary>
        /// The first run, against a live server, fills the data folder; the server is disposed
        /// before the second run, so every request of that run fails and the game has only what the
        /// first run saved.
        /// </summary>
        [Fact]
        public void OfflineStartAfterAnOnlineOneGoesOnFromTheLocalDatabaseAndQueuesTheMatchPoints()
        {
            string data = PlayerRun.NewDataFolder();
            string url;
            using (var server = TestServer.Start())
            {
                url = server.Url;
                // This run only waits 3 seconds, so what it saves is the start-up's load, with no
                // match in it.
                PlayerRun.Run(data, url, "wait 3");
            }

            // The url still names the disposed server's address, so the second run reaches no
            // server at all.
            string output = PlayerRun.Run(data, url, ToStartScreen.Concat(WonFirstMatch).ToArray());

            Assert.Contains(RequestFailed, output);
            Assert.DoesNotContain("www.text", output);
            Assert.Matches(@"screen LoginScreen\s+_nameHolder: LocalUser\s+_countryNameHolder: England", output);
            Assert.Matches(@"screen Start\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: BRAZIL\s+_pointsHolder: 1000", output);
            Assert.Contains("_totalTeamsNumberHolder: 40", output);
            Assert.Contains("_nameHolder: SEASON 4", output);
            Assert.Matches(@"_daysLeftHolder: \d+ DAYS LEFT", output);
            // The points are reported done: the result view shows the rating the game holds.
            Assert.Matches(@"_resultTitle: VICTORY\s+_resultConclusion: \+3 POINTS", output);
            Assert.Matches(@"_rewardValueHolder: 3\s+_ratingValueHolder: 0", output);
            // group_concat joins the names of the requests kept in the RequestPool table with
            // spaces: the sign-in and the rankings update carrying the match's points.
            Assert.Equal("Authorization SetRankings", SavedDatabase.Query(data, "SELECT group_concat(name, ' ') FROM RequestPool"));
        }

        [Fact]
        public void FirstStartOfflineShowsNoInternetAndItsRefreshStartsOnceTheServerIsUp()
        {
            // A port that was free a moment ago: the game's first requests find no server there,
            // and the later server can take this port.
            int port = FreePort();
            GameServer server = null;
            try
            {
                // The first commands run with no server; after the NoInternetScreen dump the
                // lambda starts a server on that port, and only then is the refresh clicked.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), "http://127.0.0.1:" + port + "/",
                    new[] { "wait 3", "screen" }, "screen NoInternetScreen",
                    () => server = TestServer.Start(settings => settings.Port = port),
                    "click NoInternetScreen.OnRefreshButtonClicked", "wait 3", "screen", "click LoginScreen.Close", "screen");

                // Everything before the first NoInternetScreen dump is the offline part; if that
                // dump were missing, IndexOf would give -1 and Substring would throw.
                string offline = output.Substring(0, output.IndexOf("screen NoInternetScreen"));
                Assert.Contains(RequestFailed, offline);
                Assert.DoesNotContain("www.text", offline);
                string refreshed = output.Substring(output.IndexOf("screen NoInternetScreen"));
                // A loginId in the output means a fresh sign-in, which happens only in the part
                // after the refresh.
                Assert.Contains("\"loginId\":\"1001\"", refreshed);
                Assert.Matches(@"screen LoginScreen\s+_nameHolder: player1001\s+_countryNameHolder: England", refreshed);
                Assert.Matches(@"screen Start\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: BRAZIL", refreshed);
                // Substring(1) skips the dump at index 0 that this part starts with, so any later
                // NoInternetScreen dump fails the test.
                Assert.DoesNotContain("screen NoInternetScreen", refreshed.Substring(1));
            }
            finally
            {
                // The server stays null if the run stopped before the lambda ran.
                if (server != null)
                {
                    server.Dispose();
                }
            }
        }

        [Fact]
        public void OfflineTheGameAsksEveryTenSecondsUntilTheServerAnswers()
        {
            string data = PlayerRun.NewDataFolder();
            // Both servers read the same players file, so the second one knows the player the
            // first one created.
            string players = TestServer.NewPlayersFile();
            int port;
            using (var server = TestServer.Start(settings => settings.PlayersFile = players))
            {
                // Kept so the second server can listen on the port that the game's saved url
                // points at.
                port = server.Port;
                PlayerRun.Run(data, server.Url, "wait 3");
            }

            GameServer again = null;
            try
            {
                // Timeline: login dump at 3 s, Start dump at 23 s, server started, dumps at 43 s
                // and 73 s. Only the 20 seconds with the server down hold failed asks.
                string output = PlayerRun.Run(data, "http://127.0.0.1:" + port + "/",
                    new[] { "wait 3", "screen", "wait 20", "click LoginScreen.Close", "screen" }, "screen Start",
                    () => again = TestServer.Start(settings =>
                    {
                        settings.Port = port;
                        settings.PlayersFile = players;
                    }),
                    "wait 20", "screen", "wait 30", "screen");

                // login, down, up and last are the positions of the dumps at 3, 23, 43 and 73
                // seconds.
                int login = output.IndexOf("screen LoginScreen");
                int down = output.IndexOf("screen Start");
                int up = output.IndexOf("screen Start", down + 1);
                int last = output.LastIndexOf("screen Start");
                // Checking that login is above 0 also rules out a missing dump, which IndexOf
                // reports as -1; the other comparisons keep the four dumps in order.
                Assert.True(login > 0 && down > login && up > down && last > up);
                // Between 3 and 23 seconds: the asks at 10 and 20 seconds fail.
                Assert.Equal(2, Regex.Matches(output.Substring(login, down - login), Regex.Escape(RequestFailed)).Count);
                // Up again: the ask at 30 seconds is answered; online again, it asks no more.
                Assert.DoesNotContain(RequestFailed, output.Substring(down));
                // One reply carrying "critical":false arrives between 23 and 43 seconds, which
                // matches the single answered ask.
                Assert.Single(Regex.Matches(output.Substring(down, up - down), "\"critical\":false"));
                // No response of any kind between 43 and 73 seconds: once the ask has been
                // answered, no more asks are sent.
                Assert.DoesNotContain("www.text", output.Substring(up));
            }
            finally
            {
                if (again != null)
                {
                    again.Dispose();
                }
            }
        }

        [Fact]
        public void AnExpiredSessionSignsInAgainWithTheSameIdentityAndGoesOn()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            // A first run on the same data folder and players file creates the player, so the
            // later run has an identity to sign in with again.
            PlayerRun.Play(data, players, "wait 3");
            using (var server = TestServer.Start(settings => settings.PlayersFile = players))
            {
                // The server forgets every session after the Start dump. Waiting 121 seconds
                // crosses the two-minute rankings reload, whose request is the one refused with
                // error 21.
                string output = PlayerRun.Run(data, server.Url, ToStartScreen, "screen Start", server.ForgetSessions, "wait 121", "screen");

                string expired = output.Substring(output.IndexOf("\"error\":21"));
                Assert.Single(Regex.Matches(output, "\"error\":21"));
                // Right after the refusal come a new sessionId with error 0 and then the season
                // data, which is the reload going on after the new sign-in.
                Assert.Matches("^\"error\":21}\\s+www.text = {\"sessionId\":\"\\w+\",\"error\":0}\\s+www.text = {\"seasonId\":4,", expired);
                // No loginId and no second player in the output: the game signed in again with its
                // saved identity instead of registering a new one.
                Assert.DoesNotContain("\"loginId\"", output);
                Assert.DoesNotContain("player1002", output);
                Assert.Matches(@"screen Start\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: BRAZIL", expired);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void EveryTwoMinutesTheRankingsReloadUnderTheQuickLoadingScreen()
        {
            using (var server = TestServer.Start())
            {
                // 3 + 116.5 puts the clock at 119.5 s. Sixty steps of 0.02 s with a dump each then
                // cover up to about 120.7 s, so the quick loading screen is caught while it is up.
                var commands = ToStartScreen.Concat(new[] { "wait 116.5" }).Concat(Enumerable.Repeat(new[] { "wait 0.02", "screen" }, 60).SelectMany(step => step));
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, commands.ToArray());

                const string teamRankings = "www.text = {\"data\":[{\"teamId\":1,\"ranking\":1000}";
                // Two loads of the team rankings: one at start-up and one for the reload at two
                // minutes.
                Assert.Equal(2, Regex.Matches(output, Regex.Escape(teamRankings)).Count);
                string refresh = output.Substring(output.LastIndexOf(teamRankings));
                int quickLoading = refresh.IndexOf("screen QuickLoadingScreen");
                int countryRankings = refresh.IndexOf("www.text = {\"data\":[{\"name\":\"player101\"");
                int worldRankings = refresh.IndexOf("www.text = {\"data\":[{\"countryId\":1,\"position\":1");
                // In the reload, the quick loading screen shows first, then the country rankings
                // arrive, then the world rankings.
                Assert.True(quickLoading > 0 && countryRankings > quickLoading && worldRankings > countryRankings);
                // Closed once the world rankings are in: the Start screen shows alone again.
                Assert.DoesNotContain("screen QuickLoadingScreen", refresh.Substring(worldRankings));
                Assert.Contains("screen Start", refresh.Substring(worldRankings));
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void ARefreshDueDuringAMatchIsSkippedUntilTheNextInterval()
        {
            using (var server = TestServer.Start())
            {
                // In the match from about 118 to 130 seconds, over the refresh due at 120.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, "wait 3", "click LoginScreen.Close", "wait 112",
                    "click StartScreen.OnStartButtonClicked", "wait 1", "press _startPlayOffButton", "wait 1",
                    "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1", "wait 10", "screen", "click GameManager.QuitMatch",
                    "wait 100", "screen", "wait 15", "screen");

                const string teamRankings = "www.text = {\"data\":[{\"teamId\":1,\"ranking\":1000}";
                // The dump in the match is taken at about 3 + 112 + 3 + 10 = 128 seconds, after
                // the refresh was due at 120.
                int inMatch = output.IndexOf("screen MatchLogic");
                // The next dump comes after quitting and 100 seconds more, about 228 s, still
                // before the refresh due at 240; the last one is at about 243 s.
                int before240 = output.IndexOf("screen", inMatch + 1);
                Assert.True(inMatch > 0 && before240 > inMatch);
                // Up to 228 s the team rankings load only once, at start-up, so the refresh due at
                // 120 was skipped.
                Assert.Single(Regex.Matches(output.Substring(0, before240), Regex.Escape(teamRankings)));
                // From 228 s on there is exactly one load, the refresh due at 240.
                Assert.Single(Regex.Matches(output.Substring(before240), Regex.Escape(teamRankings)));
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void AnExpiredSessionDuringACountryChangeSignsInAgainAndSendsTheChange()
        {
            using (var server = TestServer.Start())
            {
                // The sessions are forgotten once the login screen is dumped, so the country
                // change meets the expired session.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, new[] { "wait 3", "screen" }, "screen LoginScreen", server.ForgetSessions,
                    "click LoginScreen.OnChangeCountryButtonClicked", "press _selectButton 3", "wait 1", "screen");

                string expired = output.Substring(output.IndexOf("\"error\":21"));
                // The first dump after the refusal already shows France, so the change was sent
                // again after the new sign-in.
                Assert.Matches(@"^screen LoginScreen\s+_nameHolder: player1001\s+_countryNameHolder: France", expired.Substring(expired.IndexOf("screen")));
            }
        }

        [Fact]
        public void OfflineTheCountryPlayersComeFromTheLastOnlineLoadAndTheLoadingScreenCloses()
        {
            using (var server = TestServer.Start())
            {
                // The server stops after the first login dump, so the country change and
                // everything after it run offline.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, new[] { "wait 3", "screen" }, "screen LoginScreen", server.Stop,
                    "click LoginScreen.OnChangeCountryButtonClicked", "press _selectButton 3", "wait 1", "screen",
                    "click LoginScreen.Close", "click StartScreen.OnRatingButtonClicked", "press Tab1", "screen");

                string offline = output.Substring(output.IndexOf(RequestFailed));
                Assert.Matches(@"^screen LoginScreen\s+_nameHolder: player1001\s+_countryNameHolder: France", offline.Substring(offline.IndexOf("screen")));
                // Offline, the Rating screen's country tab lists players with their points, taken
                // from the last online load.
                Assert.Matches(@"screen RatingScreen\s+_ratingValueHolder: 0\s+_positionHolder: 1\s+_nameHolder: player101\s+_pointsHolder: 420\s+_positionHolder: 2\s+_nameHolder: player103", offline);
            }
        }

        [Fact]
        public void OfflineAgainAfterTheServerCameBackTheGameAsksAgainEveryTenSeconds()
        {
            GameServer again = null;
            using (var server = TestServer.Start())
            {
                // Waiting 25 seconds after a change leaves room for the asks at 0, 10 and 20
                // seconds of an outage.
                string[] changeCountry = { "click LoginScreen.OnChangeCountryButtonClicked", "press _selectButton 3", "wait 25", "screen" };
                // Three phases, each starting at a login screen dump: the server goes down and the
                // country is changed; a new server starts on the same port; then that server stops
                // and the country is changed again.
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, new[] { "wait 3", "screen" },
                    ("screen LoginScreen", server.Stop, changeCountry),
                    ("screen LoginScreen", () => again = TestServer.Start(settings => settings.Port = server.Port), new[] { "wait 25", "screen" }),
                    ("screen LoginScreen", () => again.Stop(), changeCountry));

                // Down again: the change and its rankings fail, then the asks at 0, 10 and 20 seconds.
                string down = output.Substring(output.LastIndexOf("\"critical\":false"));
                // LastIndexOf starts the count after the last reply seen while the server was up,
                // so only the second outage is counted.
                Assert.Equal(5, Regex.Matches(down, Regex.Escape(RequestFailed)).Count);
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick any free loopback port; the listener is stopped at once
            // to free it again.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
