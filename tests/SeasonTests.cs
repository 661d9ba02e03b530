/*
 * The season's end, through the player's scenes against the server stand-in: the season timer
 * counts down the time the server gave and at zero reloads the season data and shows the
 * SeasonCompleted screen, after which the hall of fame, Start and Options show the new season; a
 * start after the server began a new season shows the finished season's finalists, and the
 * screen's button leads to the hall of fame.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Tests.Support;
using Xunit;

namespace Tests
{
    public class SeasonTests
    {
        private const int SeasonEndInSeconds = 10;

        /// <summary>
        /// Waits until the server's season has ended on its own clock.
        /// </summary>
        private static void SleepPastSeasonEnd(Stopwatch sinceServerStart)
        {
            Thread.Sleep(Math.Max(0, SeasonEndInSeconds * 1000 + 500 - (int)sinceServerStart.ElapsedMilliseconds));
        }

        [Fact]
        public void TimerEndReloadsTheSeasonAndAStartInTheNewSeasonShowsTheFinishedOne()
        {
            // The server gives whole minutes, rounded up: one minute, counted in simulated time;
            // the server's season has ended on its own clock before the timer reaches zero.
            Stopwatch sinceServerStart = Stopwatch.StartNew();
            using (var server = TestServer.Start(settings => settings.EndInSeconds = SeasonEndInSeconds))
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, new[] { "wait 3", "click LoginScreen.Close", "screen" }, "screen Start",
                    () => SleepPastSeasonEnd(sinceServerStart),
                    "wait 55", "screen", "wait 5", "screen", "click SeasonCompletedScreen.OnGoToHallOfFameButtonClicked", "screen",
                    "click HallOfFameScreen.Close", "click SeasonCompletedScreen.Close", "screen", "click UIInputHandler.OnOptionsButtonClicked", "screen");

                Assert.Contains("\"seasonId\":4,\"days\":0,\"hours\":0,\"minutes\":1", output);
                Assert.Matches(@"_daysLeftHolder: 0 HOURS LEFT\s+_nameHolder: SEASON 4", output);
                string beforeZero = output.Substring(0, output.IndexOf("[SeasonTimer][ReloadSeasonFinalData]Enter Method"));
                Assert.Equal(2, beforeZero.Split("screen Start").Length - 1);
                // The reload shows the season that has just ended, then the hall of fame, Start and
                // Options show the new one.
                string reloaded = output.Substring(beforeZero.Length);
                Assert.Matches(@"screen SeasonCompletedScreen\s+_nameHolder: SEASON 4\s+_startDateHolder: 12-01\s+_endDateHolder: \d\d-\d\d\s+_positionHolder: 1\s+_nameHolder: BRAZIL", reloaded);
                Assert.Matches(@"screen HallOfFameScreen\s+_ratingValueHolder: 0\s+_daysLeftHolder: \d+\s+_nameHolder: SEASON 5[\s\S]*_nameHolder: SEASON 4\s+_startDateHolder: 12-01\s+_endDateHolder: \d\d-\d\d\s+_positionHolder: 1\s+_nameHolder: BRAZIL", reloaded);
                Assert.Matches(@"screen Start\s[\s\S]*_nameHolder: SEASON 5\s[\s\S]*screen Options\s+_daysLeftHolder: \d+ DAYS LEFT\s+_nameHolder: SEASON 5", reloaded);
                Assert.DoesNotContain("Error:", output);
            }

            string data = PlayerRun.NewDataFolder();
            sinceServerStart.Restart();
            using (var server = TestServer.Start(settings => settings.EndInSeconds = SeasonEndInSeconds))
            {
                string first = PlayerRun.Run(data, server.Url, "wait 3");

                Assert.Contains("\"seasonId\":4,", first);

                SleepPastSeasonEnd(sinceServerStart);
                string second = PlayerRun.Run(data, server.Url, "wait 3", "screen", "click SeasonCompletedScreen.OnGoToHallOfFameButtonClicked", "screen");

                Assert.Contains("\"seasonId\":5,", second);
                // Season 4's finalists are the leaders of the rankings when it ended.
                Assert.Matches(@"screen SeasonCompletedScreen\s+_nameHolder: SEASON 4\s+_startDateHolder: 12-01\s+_endDateHolder: \d\d-\d\d\s+" +
                    @"_positionHolder: 1\s+_nameHolder: BRAZIL\s+_pointsHolder: 1000\s+_positionHolder: 2\s+_nameHolder: GERMANY\s+_pointsHolder: 976\s+_positionHolder: 3\s+_nameHolder: ARGENTINA\s+_pointsHolder: 952\s+" +
                    @"_positionHolder: 1\s+_nameHolder: PLAYER101\s+_pointsHolder: 420\s+_positionHolder: 2\s+_nameHolder: PLAYER102\s+_pointsHolder: 380\s+_positionHolder: 3\s+_nameHolder: PLAYER103\s+_pointsHolder: 310", second);
                Assert.Matches(@"screen HallOfFameScreen\s+_ratingValueHolder: 0\s+_daysLeftHolder: \d+\s+_nameHolder: SEASON 5[\s\S]*_nameHolder: SEASON 4\s+_startDateHolder: 12-01\s+_endDateHolder: \d\d-\d\d\s+_positionHolder: 1\s+_nameHolder: BRAZIL", second);
                Assert.DoesNotContain("Error:", second);
            }
        }
    }
}
