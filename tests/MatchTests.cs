/*
 * A match, through the player's scenes against the server stand-in: from the NextMatch screen the
 * game scene runs the turns (the user's swipes and dives, the opponent's shots aimed through the
 * kit stand-in), shows the result, sends it, and goes back to the cup; the first-launch tutorials,
 * pause, continue and quit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Support;
using static Tests.Support.Journey;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        /// <summary>
        /// A later round: the user's shot, the dive on the opponent's turn, then the next user turn.
        /// </summary>
        private static string[] Round(string shot, string dive)
        {
            return new[] { shot, "wait 4", dive, "wait 5" };
        }

        private static string[] Commands(params IEnumerable<string>[] parts)
        {
            return parts.SelectMany(part => part).ToArray();
        }

        private static string[] Shots(string output)
        {
            return Regex.Matches(output, @"Shot at (\S+) across, \S+ high: (\w+)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();
        }

        [Fact]
        public void TurnsAlternateAndTheMatchEndsWhenTheOpponentCannotCatchUp()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, Commands(
                    Journey.ToFirstMatch,
                    new[] { "screen", "click ShootAI.AimAt 0.9 0.9" },
                    FirstRound(Goal),
                    new[] { "screen" },
                    Round(Goal, "click GoalKeeperHorizontalFly.Dive 0.9"),
                    Round(Goal, "click GoalKeeperHorizontalFly.Dive 0.9"),
                    Round(Goal, "click GoalKeeperHorizontalFly.Dive 0.9"),
                    new[] { "wait 5", "screen" }));

                Assert.Matches(@"screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 0\s+_aiGoalsCount: 0", output);
                Assert.Matches(@"screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 1\s+_aiGoalsCount: 1", output);
                // The user shoots first; the dive saves the opponent's shots from round two on.
                // At 4-1 the opponent cannot catch up, so its fourth shot is never taken.
                Assert.Equal(new[] { "1.00 Goal", "0.90 Goal", "1.00 Goal", "0.90 Keeper", "1.00 Goal", "0.90 Keeper", "1.00 Goal" }, Shots(output));
                // 3-1 before the user's fourth shot: that shot can decide the match.
                Assert.Single(Regex.Matches(output, "MATCH BALL"));
                Assert.True(output.IndexOf("MATCH BALL") > output.IndexOf("0.90 across, 0.90 high: Keeper"));
                Assert.Contains("screen _matchBallScreen", output);
                Assert.Matches(@"_userTeamScore: 4\s+_aiTeamScore: 1", output);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void TheResultIsShownSentAndStoredAndALostMatchOffersARestart()
        {
            string data = PlayerRun.NewDataFolder();
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(data, server.Url, Commands(
                    Journey.ToFirstMatch,
                    new[] { "click ShootAI.AimAt 5 0.5" },
                    FirstRound(Goal),
                    Round(Miss, "wait 0"),
                    Round(Goal, "wait 0"),
                    Round(Goal, "wait 0"),
                    new[] { "screen", "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2",
                        "press _startPlayOffButton", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1",
                        "click ShootAI.AimAt 0.9 0.9" },
                    Round(Miss, "wait 0"),
                    Round(Miss, "wait 0"),
                    Round(Miss, "wait 0"),
                    new[] { "screen", "click UIInputHandler.OnWatchAdForRestartButtonClicked", "click RestartMatchScreen.Close", "wait 1", "screen", Goal, "wait 3", "screen" }));

                Assert.Matches(@"_resultTitle: VICTORY\s+_resultConclusion: \+3 POINTS", output);
                Assert.Matches(@"_userTeamName: BRA\s+_aiTeamName: \w+\s+_userTeamScore: 3\s+_aiTeamScore: 0", output);
                Assert.Matches(@"_homeShotsHolder: 4\s+_guestShotsHolder: 3\s+_homeMissesHolder: 1\s+_guestMissesHolder: 3\s+_homeAccuracyHolder: 75%\s+_guestAccuracyHolder: 0%", output);
                // Won with three goals in the group stage: 1 * 3 * 1 points, sent and answered.
                Assert.Matches(@"_rewardValueHolder: 3\s+_ratingValueHolder: 3", output);
                Assert.Contains("\"playerRanking\":3", output);
                // Lost 0-3: 1 * 1 * 2 points more; the restart screen shows the score instead of
                // the result view.
                Assert.Contains("\"playerRanking\":5", output);
                Assert.Matches(@"screen MatchLogic\s+_homeTeamNameHolder: BRA\s+_guestTeamNameHolder: \w+\s+_homeScoreHolder: 0\s+_guestScoreHolder: 3\s", output);
                // The restart button's ad restarts the match at 0-0, and the next swipe scores.
                string restarted = output.Substring(output.IndexOf("Ad succeeded"));
                Assert.Matches(@"^Ad succeeded\s+screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 0\s+_aiGoalsCount: 0", restarted);
                Assert.Matches(@"Shot at 1.00 across, 0.90 high: Goal\s+screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 1\s+_aiGoalsCount: 0", restarted);
                Assert.DoesNotContain("Error:", output);
            }
            Assert.Equal("3|0 0|3", SavedDatabase.Query(data, "SELECT group_concat(selfRanking || '|' || enemyRanking, ' ') FROM PlayerStatistic"));
            var statistics = SavedFile.Load<PlayerStatistics>(data, DataFileNames.PlayerStatisticsDataFileName);
            // The restarted match's goal counts too.
            Assert.Equal((8, 4, 4, 1), (statistics.Shots, statistics.ScoredGoals, statistics.Misses, statistics.MatchVictories));
            Assert.Equal(42, statistics.Accuracy);
        }

        [Fact]
        public void BackToTheMenuTheResultCountsInTheGroup()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, Commands(
                    Journey.ToFirstMatch,
                    new[] { "click ShootAI.AimAt 5 0.5" },
                    FirstRound(Goal),
                    Round(Goal, "wait 0"),
                    Round(Goal, "wait 0"),
                    new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2", "screen",
                        "press _startPlayOffButton", "wait 1", "screen" }));

                string group = output.Substring(output.LastIndexOf("screen GroupStage"));
                Assert.Contains("_currentGroupMatchNumber: 2", group);
                Assert.Matches(@"_nameHolder: BRAZIL\s+_matchesHolder: 1\s+_winsHolder: 1\s+_drawsHolder: 0\s+_losesHolder: 0\s+_pointsHolder: 3", group);
                // The other match of that day was played out too: every team has played once.
                Assert.Equal(4, Regex.Matches(group, "_matchesHolder: 1").Count);
                Assert.Matches(@"screen NextMatch\s+_homeTeamNameHolder: [^\n]+\s+_guestTeamNameHolder: [^\n]+\s+_commonMatchTitle: GROUP - MATCH 2", output);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void TheTutorialsHoldTheFirstMatchOnly()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, Commands(
                    Journey.ToFirstMatch.Take(Journey.ToFirstMatch.Length - 1),
                    new[] { "click ShootAI.AimAt 5 0.5", Goal, "wait 4", "screen", "click UIInputHandler.OnShotTutorialFinished", Goal, "wait 9",
                        "screen", "click UIInputHandler.OnGoalkeeperTutorialFinished", "wait 6" },
                    Round(Goal, "wait 0"),
                    Round(Goal, "wait 0"),
                    new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2", "press _startPlayOffButton", "wait 1",
                        "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1", Goal, "wait 9", "screen" }));

                // The shot tutorial ignores the swipe until it is finished; the goalkeeper tutorial
                // holds the opponent's shot until it is finished.
                Assert.Matches(@"_userGoalsCount: 0\s+_aiGoalsCount: 0", output);
                Assert.Equal(new[] { "1.00 Goal", "5.00 Out", "1.00 Goal", "5.00 Out", "1.00 Goal", "5.00 Out", "1.00 Goal", "5.00 Out" }, Shots(output));
                // The second match: no tutorial, the swipe counts and the opponent shoots at once.
                Assert.Matches(@"_userGoalsCount: 1\s+_aiGoalsCount: 0\s+(screen _matchBallScreen\s+)?$", output);
                Assert.DoesNotContain("Error:", output);
            }
        }

        [Fact]
        public void PauseStopsTheMatchContinueResumesItAndQuitGoesBackToTheMenu()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, Commands(
                    Journey.ToFirstMatch,
                    new[] { "click UIInputHandler.OnPauseButtonClicked", Goal, "wait 5", "screen",
                        "click UIInputHandler.OnContinueMatchButtonClicked", "wait 2", "screen",
                        "click UIInputHandler.OnPauseButtonClicked", "click GameManager.QuitMatch", "wait 2", "screen",
                        "press _startPlayOffButton", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1",
                        "click UIInputHandler.OnShotTutorialFinished", Goal, "wait 3", "screen" }));

                string paused = output.Substring(output.IndexOf("screen MatchLogic"));
                Assert.Matches(@"^screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 0", paused);
                Assert.Matches(@"Shot at 1.00 across, 0.90 high: Goal\s+screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 1", output);
                // Quit from the pause leads to the group stage, and time runs in the next match: the
                // shot lands.
                string next = output.Substring(output.IndexOf("screen GroupStage"));
                Assert.Matches(@"Shot at 1.00 across, 0.90 high: Goal\s+screen MatchLogic\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userGoalsCount: 1", next);
                Assert.DoesNotContain("Error:", output);
            }
        }
    }
}
