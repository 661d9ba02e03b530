/*
 * What the matches bring around the cup, through the player's scenes against the server stand-in,
 * over seven matches won 3-0 in one run: goals and victories unlock the achievements whose numbers
 * are reached (reported, saved, their points added to the total score and the leaderboard), the
 * achievements and leaderboard views open, the ratings list the last matches; and once enough
 * matches are played an interstitial shows every second game over. Apart, in a match of its own
 * run, a watched rewarded video is followed by the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Support;
using static Tests.Support.Journey;
using Xunit;

namespace Tests
{
    public class AchievementsAndAdsTests : IClassFixture<AchievementsAndAdsTests.SevenMatchesWon>
    {
        private readonly SevenMatchesWon _run;

        public AchievementsAndAdsTests(SevenMatchesWon run)
        {
            _run = run;
        }

        /// <summary>
        /// A new cup, its three group matches and four more, each won 3-0 and each followed by the
        /// way back to the menu; then the achievements, the leaderboard and the ratings.
        /// </summary>
        public class SevenMatchesWon : IDisposable
        {
            public SevenMatchesWon()
            {
                Data = PlayerRun.NewDataFolder();
                var commands = new List<string>(ToFirstMatch);
                commands.InsertRange(2, new[] { "click UIInputHandler.OnOptionsButtonClicked", "press _soundButton", "click OptionsScreen.Close" });
                commands.AddRange(FirstMatch(Goal));
                commands.AddRange(new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2", "screen" });
                for (int match = 2; match <= 7; match++)
                {
                    commands.AddRange(PlayedMatch(Goal, match <= 3 ? "press _startPlayOffButton" : "click UIInputHandler.OnNextMatchButtonClicked"));
                    commands.Add("screen");
                }
                commands.AddRange(new[]
                {
                    "click UIInputHandler.OnAchievementsButtonClicked", "click UIInputHandler.OnLeaderBoardButtonClicked",
                    "click UIInputHandler.OnBackToStartScreenButtonClicked", "click StartScreen.OnRatingButtonClicked", "press Tab2", "screen"
                });
                using (var server = TestServer.Start())
                {
                    Output = PlayerRun.Run(Data, server.Url, commands.ToArray());
                }
            }

            public string Data { get; private set; }

            public string Output { get; private set; }

            /// <summary>
            /// Where the screen printed after the match with that number (1-based) begins.
            /// </summary>
            public int AfterMatch(int match)
            {
                return Regex.Matches(Output, @"^screen (GroupStage|PlayOff)$", RegexOptions.Multiline)[match - 1].Index;
            }

            public void Dispose()
            {
            }
        }

        [Fact]
        public void GoalsAndVictoriesUnlockTheirAchievementsOnceAndAddTheirPoints()
        {
            string output = _run.Output;

            // The first victory unlocks the one-victory achievement; the tenth goal, in the fourth
            // match, the ten-goals one. Each is reported once, with its points to the leaderboard.
            string[] reports = Regex.Matches(output, @"Social: Report\w+ \S+ \d+").Select(m => m.Value).ToArray();
            Assert.Equal(new[]
            {
                "Social: ReportScore LEADERBOARD_ID 10", "Social: ReportProgress achievement_match_victories_1 100",
                "Social: ReportScore LEADERBOARD_ID 10", "Social: ReportProgress achievement_score_10 100"
            }, reports);
            Assert.InRange(output.IndexOf("achievement_match_victories_1"), 0, _run.AfterMatch(1));
            Assert.InRange(output.IndexOf("achievement_score_10"), _run.AfterMatch(3), _run.AfterMatch(4));
            Assert.Contains("Social: ShowAchievementsUI", output);
            Assert.Contains("Social: ShowLeaderboardUI", output);
            // The ratings' statistics: 21 goals of 21 shots, 7 victories, and the last matches.
            string statistics = output.Substring(output.LastIndexOf("screen RatingScreen"));
            Assert.Matches(@"_valueHolder: 100%", statistics);
            Assert.Equal(7, Regex.Matches(statistics, @"_homeScoreHolder: 3\s+_guestScoreHolder: 0").Count);
            Assert.DoesNotContain("Error:", output);

            var statisticsSaved = SavedFile.Load<PlayerStatistics>(_run.Data, DataFileNames.PlayerStatisticsDataFileName);
            Assert.Equal((21, 7, 20), (statisticsSaved.ScoredGoals, statisticsSaved.MatchVictories, statisticsSaved.TotalScore));
            var achievements = SavedFile.Load<List<Achievement>>(_run.Data, DataFileNames.AchievementsDataFileName);
            Assert.Equal(15, achievements.Count);
            Assert.Equal(new[] { (AchievementType.Score, 10), (AchievementType.MatchVictories, 1) },
                achievements.Where(a => a.IsUnlocked).Select(a => (a.AchievementType, a.UnlockNumber)).ToArray());
        }

        [Fact]
        public void AnInterstitialShowsEverySecondGameOverOnceFiveMatchesAreCounted()
        {
            string output = _run.Output;

            // A match is counted when the menu takes in its result, after the game over's check:
            // the sixth game over sees five, which counts one; the seventh shows the ad.
            Assert.InRange(output.IndexOf("AdMob: interstitial"), _run.AfterMatch(6), _run.AfterMatch(7));
            Assert.Single(Regex.Matches(output, "AdMob: interstitial \\S+ shown and closed"));
            Assert.Single(Regex.Matches(output, "Showing ad..."));
            // The user switched the sound off before the cup: it is off while the ad shows and
            // stays off through the matches and after the ad.
            Assert.Matches(@"Sound off\s+Sound is On: Muting\.\.\.\s+AdMob: interstitial \S+ shown and closed", output);
            Assert.DoesNotContain("Sound on", output.Substring(output.IndexOf("Sound off")));
        }

        [Fact]
        public void ARewardedVideoWatchedInAMatchIsFollowedByTheNextOne()
        {
            using (var server = TestServer.Start())
            {
                string output = PlayerRun.Run(PlayerRun.NewDataFolder(), server.Url, ToFirstMatch.Concat(new[]
                {
                    "click GameManager.ShowAdMobRewarded", "wait 1", "click GameManager.ShowAdMobRewarded", "wait 1"
                }).ToArray());

                Assert.Equal(2, Regex.Matches(output, "AdMob: rewarded video \\S+ shown and closed").Count);
                Assert.DoesNotContain("Error:", output);
            }
        }
    }
}
