/*
 * Through the play-off to the end of the cup, through the player's scenes against the server
 * stand-in: the group stage is won once (three matches), and most tests continue a copy of that
 * saved cup into the play-off; the victory and the failed qualification are played from the start.
 * The opponent's shots are aimed through the kit stand-in.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tests.Support;
using static Tests.Support.Journey;
using Xunit;

namespace Tests
{
    public class PlayOffTests : IClassFixture<PlayOffTests.GroupStageWon>
    {
        private readonly GroupStageWon _cup;

        public PlayOffTests(GroupStageWon cup)
        {
            _cup = cup;
        }

        /// <summary>
        /// A cup whose three group matches were won 3-0, saved by the game, and the players file of
        /// the server it was played against; kept for the class.
        /// </summary>
        public class GroupStageWon
        {
            public GroupStageWon()
            {
                PlayersFile = TestServer.NewPlayersFile();
                Data = PlayerRun.NewDataFolder();
                var commands = new List<string>(ToFirstMatch);
                commands.AddRange(FirstMatch(Goal));
                commands.AddRange(new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2" });
                for (int match = 0; match < 2; match++)
                {
                    commands.AddRange(PlayedMatch(Goal, "press _startPlayOffButton"));
                }
                Output = PlayerRun.Play(Data, PlayersFile, commands.ToArray());
            }

            public string PlayersFile { get; private set; }

            public string Data { get; private set; }

            public string Output { get; private set; }
        }

        /// <summary>
        /// Continues a copy of the saved cup (the data folder with the game's folder inside it) into
        /// the play-off, then runs the commands.
        /// </summary>
        private string Continue(string data, params IEnumerable<string>[] commands)
        {
            Copy(_cup.Data, data);
            var all = new[] { "wait 3", "click LoginScreen.Close", "click StartScreen.OnContinueButtonClicked", "wait 1", "screen",
                "press _startPlayOffButton", "wait 1", "screen" }
                .Concat(commands.SelectMany(part => part));
            return PlayerRun.Play(data, _cup.PlayersFile, all.ToArray());
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        private static IEnumerable<string> PlayOffMatch(string shot)
        {
            return PlayedMatch(shot, "click UIInputHandler.OnNextMatchButtonClicked");
        }

        /// <summary>
        /// A play-off match lost 0-3: the user misses, the opponent scores.
        /// </summary>
        private static IEnumerable<string> LostPlayOffMatch()
        {
            return PlayedMatch(Miss, "click UIInputHandler.OnNextMatchButtonClicked", "0.9 0.9");
        }

        /// <summary>
        /// The Amateur cup chosen in the cup selection (three play-off stages), since only those
        /// cups keep their result: every match before the final won 3-0.
        /// </summary>
        private static List<string> AmateurCupToTheFinal()
        {
            var commands = new List<string>
            {
                "wait 3", "click LoginScreen.Close", "click UIInputHandler.OnSelectCupButtonClicked",
                "click UIInputHandler.OnCupTournamentSelectButtonClicked 0", "click UIInputHandler.OnTeamSelectButtonClicked 1", "wait 1",
                "press _startPlayOffButton", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1",
                "click UIInputHandler.OnShotTutorialFinished"
            };
            commands.AddRange(FirstMatch(Goal));
            commands.AddRange(new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2" });
            commands.AddRange(PlayedMatch(Goal, "press _startPlayOffButton"));
            commands.AddRange(PlayedMatch(Goal, "press _startPlayOffButton"));
            commands.AddRange(new[] { "press _startPlayOffButton", "wait 1" });
            commands.AddRange(PlayOffMatch(Goal));
            commands.AddRange(PlayOffMatch(Goal));
            return commands;
        }

        private static bool CupSaved(string data)
        {
            return File.Exists(Path.Combine(data, "Freekick2017") + DataFileNames.CupDataFileName);
        }

        [Fact]
        public void TheGroupStageEndsAndThePlayOffStartsWithTheTwoBestOfEveryGroup()
        {
            Assert.DoesNotContain("Error:", _cup.Output);
            string output = Continue(PlayerRun.NewDataFolder());

            string group = output.Substring(output.IndexOf("screen GroupStage"));
            Assert.Contains("_currentGroupMatchNumber: 4", group);
            Assert.Matches(@"_positionHolder: 1\s+_nameHolder: BRAZIL\s+_matchesHolder: 3\s+_winsHolder: 3", group);
            string playOff = output.Substring(output.IndexOf("screen PlayOff"));
            Assert.Contains("_currentStageHolder: PLAY OFF 1 / 8", playOff);
            // Eight matches of the sixteen qualifiers, the user's among them.
            var teams = Regex.Matches(playOff, @"_(home|guest)TeamNameHolder: (\w+)").Select(m => m.Groups[2].Value).ToList();
            Assert.Equal(16, teams.Count);
            Assert.Equal(16, teams.Distinct().Count());
            Assert.Contains("BRA", teams);
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void AWonPlayOffMatchLeadsToTheNextStage()
        {
            string output = Continue(PlayerRun.NewDataFolder(), PlayOffMatch(Goal).SkipLast(2), new[] { "screen", "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2", "screen" });

            Assert.Matches(@"_stageInfoHolder: PLAY OFF 1/8\s+_resultTitle: VICTORY", output);
            string playOff = output.Substring(output.LastIndexOf("screen PlayOff"));
            Assert.Contains("_currentStageHolder: PLAY OFF 1 / 4", playOff);
            // The first stage's eight matches are played; the winners, the user's team among
            // them, meet in four matches.
            Assert.Equal(8, Regex.Matches(playOff, @"_homeScoreHolder: \d").Count);
            var secondStage = Regex.Matches(playOff, @"_(home|guest)TeamNameHolder: (\w+)").Select(m => m.Groups[2].Value).Skip(16).ToList();
            Assert.Equal(8, secondStage.Count);
            Assert.Contains("BRA", secondStage);
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void ADrawnPlayOffMatchGoesOnRoundByRound()
        {
            string output = Continue(PlayerRun.NewDataFolder(),
                new[] { "click UIInputHandler.OnNextMatchButtonClicked", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1", "click ShootAI.AimAt 0.9 0.9" },
                Rounds(Goal, 5), new[] { "screen", Goal, "wait 4", "click ShootAI.AimAt 5 0.5", "wait 5", "screen" });

            // 5-5 after the five rounds: a sixth is played, and the 6-5 decides it.
            Assert.Matches(@"_userGoalsCount: 5\s+_aiGoalsCount: 5", output);
            Assert.Equal(12, Regex.Matches(output, "Shot at").Count);
            Assert.Matches(@"_stageInfoHolder: PLAY OFF 1/8\s+_resultTitle: VICTORY\s+_resultConclusion: [^\n]+\s+_userTeamName: BRA\s+_aiTeamName: \w+\s+_userTeamScore: 6\s+_aiTeamScore: 5", output);
            Assert.DoesNotContain("Error:", output);
        }

        /// <summary>
        /// The Amateur cup from the cup selection, the final won 3-0 too.
        /// </summary>
        [Fact]
        public void WinningTheFinalShowsTheVictoryAndRewardsIt()
        {
            string data = PlayerRun.NewDataFolder();
            List<string> commands = AmateurCupToTheFinal();
            commands.AddRange(new[] { "click UIInputHandler.OnNextMatchButtonClicked", "wait 1", "screen", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1" });
            commands.AddRange(Rounds(Goal, 3));
            commands.AddRange(new[] { "wait 2", "screen", "click VictoryScreen.OnStartNewLeageButtonClicked", "wait 1", "screen" });
            string output = PlayerRun.Play(data, _cup.PlayersFile, commands.ToArray());

            // The final has the final's title, not a stage's.
            Assert.Matches(@"screen NextMatch\s+_homeTeamNameHolder: [^\n]+\s+_guestTeamNameHolder: [^\n]+\s+_ratingValueHolder", output);
            Assert.Matches(@"screen Victory\s+_teamNameHolder: BRAZIL\s+_teamRatingPointsHolder: \d+", output);
            // Six matches of three shots, all goals.
            Assert.Matches(@"_shotsValue: 18\s+_missesValue: 0\s+_goalsValue: 18", output);
            Assert.Contains("screen Start", output.Substring(output.LastIndexOf("screen Victory")));
            Assert.Contains("achievement_tournament_victories_1 100", output);
            var statistics = SavedFile.Load<PlayerStatistics>(data, DataFileNames.PlayerStatisticsDataFileName);
            Assert.Equal(1, statistics.TournamentVictories);
            // The Amateur cup's reward.
            Assert.Equal(100, statistics.CurrencyCount);
            Assert.Equal(TournamentResult.Gold, SavedFile.Load<List<CupFeatures>>(data, "/Cup_features.binary").Find(cup => cup.TournamentType == Tournament.Amateur).LasTournamentResult);
            Assert.False(CupSaved(data));
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void LosingTheFinalShowsTheSecondPlace()
        {
            string data = PlayerRun.NewDataFolder();
            string output = Continue(data, PlayOffMatch(Goal), PlayOffMatch(Goal), PlayOffMatch(Goal),
                LostPlayOffMatch(), new[] { "screen" });

            Assert.Matches(@"screen SecondPlace\s+_teamPlaceNameHolder: BRAZIL", output);
            Assert.DoesNotContain("screen Defeat", output);
            Assert.False(CupSaved(data));
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void LosingAPlayOffMatchShowsTheDefeat()
        {
            string data = PlayerRun.NewDataFolder();
            string output = Continue(data, LostPlayOffMatch(), new[] { "screen", "click DefeatScreen.OnBackButtomClick", "wait 1", "screen" });

            string defeat = output.Substring(output.IndexOf("screen Defeat"));
            Assert.Contains("_userTeamNameHolder: BRAZIL", defeat);
            Assert.Contains("screen Start", defeat);
            Assert.False(CupSaved(data));
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void ATeamOutOfTheTopTwoEndsTheCupAsADefeat()
        {
            string data = PlayerRun.NewDataFolder();
            var commands = new List<string>(ToFirstMatch);
            commands.AddRange(FirstMatch(Miss, "0.9 0.9"));
            commands.AddRange(new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2" });
            for (int match = 0; match < 2; match++)
            {
                commands.AddRange(PlayedMatch(Miss, "press _startPlayOffButton", "0.9 0.9"));
            }
            commands.AddRange(new[] { "screen", "press _startPlayOffButton", "wait 1", "screen" });
            // A second cup in the same run, lost the same way.
            commands.AddRange(new[] { "click DefeatScreen.OnStartNewLeageButtonClicked", "click StartScreen.OnStartButtonClicked", "wait 1" });
            for (int match = 0; match < 3; match++)
            {
                commands.AddRange(PlayedMatch(Miss, "press _startPlayOffButton", "0.9 0.9"));
            }
            commands.AddRange(new[] { "press _startPlayOffButton", "wait 1", "screen" });
            string output = PlayerRun.Play(data, _cup.PlayersFile, commands.ToArray());

            Assert.Matches(@"_nameHolder: BRAZIL\s+_matchesHolder: 3\s+_winsHolder: 0\s+_drawsHolder: 0\s+_losesHolder: 3", output);
            string defeat = output.Substring(output.IndexOf("screen Defeat"));
            Assert.Contains("_userTeamNameHolder: BRAZIL", defeat);
            // Each cup's Defeat counts its own three matches only.
            Assert.Equal(2, Regex.Matches(output, @"screen Defeat\s+_matchesValue: 3\s").Count);
            Assert.DoesNotContain("screen PlayOff", output);
            Assert.False(CupSaved(data));
            Assert.DoesNotContain("Error:", output);
        }

        /// <summary>
        /// A play-off match drawn 5-5, lost 5-6 in the sixth round, then restarted and lost 0-3.
        /// </summary>
        [Fact]
        public void ARestartedPlayOffMatchHasFiveRoundsAndCountsItsOwnShotsOnly()
        {
            string output = Continue(PlayerRun.NewDataFolder(),
                new[] { "click UIInputHandler.OnNextMatchButtonClicked", "wait 1", "click NextMatchScreen.OnPlayMatchButtonClicked", "wait 1", "click ShootAI.AimAt 0.9 0.9" },
                Rounds(Goal, 5), Rounds(Miss, 1), new[] { "click UIInputHandler.OnWatchAdForRestartButtonClicked", "click RestartMatchScreen.Close", "wait 1" },
                Rounds(Miss, 4), new[] { "click UIInputHandler.OnBackToMenuButtonClicked", "wait 2", "screen" });

            // At 0-3 the user's two rounds left cannot catch up, so the fourth shot is not taken.
            Assert.Equal(6, Regex.Matches(output.Substring(output.IndexOf("Ad succeeded")), "Shot at").Count);
            // The two matches: 6 shots (1 missed, 5 goals), then 3 missed.
            Assert.Matches(@"screen Defeat\s+_matchesValue: 2\s+_shotsValue: 9\s+_missesValue: 4\s+_goalsValue: 5\s", output);
            Assert.DoesNotContain("Error:", output);
        }

        /// <summary>
        /// The Amateur cup from the cup selection, as in the victory, with the final lost 0-3: the
        /// cup keeps a second place.
        /// </summary>
        [Fact]
        public void LosingTheFinalKeepsTheSecondPlaceAsTheCupsResult()
        {
            string data = PlayerRun.NewDataFolder();
            List<string> commands = AmateurCupToTheFinal();
            commands.AddRange(LostPlayOffMatch());
            commands.Add("screen");
            string output = PlayerRun.Play(data, _cup.PlayersFile, commands.ToArray());

            Assert.Matches(@"screen SecondPlace\s+_teamPlaceNameHolder: BRAZIL", output);
            Assert.Equal(TournamentResult.Silver, SavedFile.Load<List<CupFeatures>>(data, "/Cup_features.binary").Find(cup => cup.TournamentType == Tournament.Amateur).LasTournamentResult);
            Assert.DoesNotContain("Error:", output);
        }
    }
}
