/*
 * The cup in the menus, through the player's scenes against the server stand-in: choosing a team,
 * starting a cup and its group stage, continuing it after a restart, dropping it for a new one,
 * and the cup selection with its unlocking. Each start has a server of its own on the test's players
 * file, as examples/play.sh does.
 */
using System.Collections.Generic;
using System.Linq;
using Tests.Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test takes its own data folder and players file from the helpers; two Run calls on the
    /// same pair stand for one game closed and started again, the second run reading what the first
    /// saved.
    /// </summary>
    public class CupMenuTests
    {
        private const string StartCup = "click StartScreen.OnStartButtonClicked";

        /// <summary>
        /// Run puts these ahead of each test's commands, so those commands begin on the start
        /// screen with the login screen closed.
        /// </summary>
        private static readonly string[] ToStartScreen = { "wait 3", "click LoginScreen.Close" };

        private static string Run(string data, string players, params string[] commands)
        {
            return PlayerRun.Play(data, players, ToStartScreen.Concat(commands).ToArray());
        }

        /// <summary>
        /// The lines shown under each "screen name" the output printed, in order.
        /// </summary>
        private static List<string> Screens(string output, string name)
        {
            // Splitting on '\n' and matching whole lines means "screen Start" does not pick up
            // "screen StartScreen"; a block takes only the two-space-indented lines right after
            // its header and stops at the first other line. Example: "screen Start\n  _a: 1\n  _b:
            // 2\nscreen X" gives one block "  _a: 1\n  _b: 2", indentation kept, so a block's
            // first line starts with two spaces.
            string[] lines = output.Split('\n');
            var blocks = new List<string>();
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == "screen " + name)
                {
                    blocks.Add(string.Join("\n", lines.Skip(i + 1).TakeWhile(line => line.StartsWith("  "))));
                }
            }
            // No header of that name gives an empty list, and the .Single() calls in the tests
            // then throw.
            return blocks;
        }

        /// <summary>
        /// The three lines the start screen prints for the team picked: Chosen("GERMANY", 2)
        /// expects "_teamNameHolder: GERMANY", then "  _currentTeamNumberHolder: 2", then "
        /// _totalTeamsNumberHolder: 40", the list having 40 teams.
        /// </summary>
        private static string Chosen(string team, int number)
        {
            return "_teamNameHolder: " + team + "\n  _currentTeamNumberHolder: " + number + "\n  _totalTeamsNumberHolder: 40";
        }

        [Fact]
        public void TeamChoiceWrapsAtBothEndsIsKeptAfterRestartAndComesFromTheTeamList()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            // From the first team, left wraps round to number 40 (Australia); right twice goes
            // from 40 to 1 and on to 2 (Germany), so the right end wraps too.
            string first = Run(data, players,
                "click StartScreen.OnLeftTeamSelectionButtonClicked", "screen",
                "click StartScreen.OnRightTeamSelectionButtonClicked", "click StartScreen.OnRightTeamSelectionButtonClicked", "screen");
            // A second run on the same data is a restart; it shows the kept team first, then the
            // full list, then picks from it.
            string second = Run(data, players,
                "screen", "click StartScreen.OnShowAllTeamsButtonClicked", "screen", "press _selectButton 3", "screen");

            List<string> firstStart = Screens(first, "Start");
            Assert.Contains(Chosen("AUSTRALIA", 40), firstStart[0]);
            Assert.Contains(Chosen("GERMANY", 2), firstStart[1]);
            List<string> secondStart = Screens(second, "Start");
            Assert.Contains(Chosen("GERMANY", 2), secondStart[0]);
            string teams = Screens(second, "TeamSelection").Single();
            // The list screen names the teams in mixed case and in list order, where the start
            // screen upper-cases them; Argentina, third on the list, comes back as team 3.
            Assert.Equal(40, teams.Split('\n').Count(line => line.StartsWith("  _nameHolder: ")));
            Assert.StartsWith("  _nameHolder: Brazil\n  _nameHolder: Germany\n  _nameHolder: Argentina", teams);
            Assert.Contains(Chosen("ARGENTINA", 3), secondStart[1]);
            Assert.DoesNotContain("Error:", first + second);
        }

        [Fact]
        public void NewCupDrawsTheGroupsPlaysTheOthersAndLeadsToTheFirstGroupMatch()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            // Starting the cup draws and saves it; pressing the play-off button moves from the
            // group stage to the next match screen.
            string output = Run(data, players, StartCup, "screen", "press _startPlayOffButton", "screen");

            var cup = SavedFile.Load<CupData>(data, DataFileNames.CupDataFileName);
            Assert.Equal(Tournament.WorldCup, cup.CupFeatures.TournamentType);
            Assert.Equal(8, cup.Groups.Length);
            Assert.All(cup.Groups, group => Assert.Equal(4, group.Teams.Length));
            Assert.Equal("Brazil", cup.UserTeam.Name);
            // Only the user's group still has unplayed matches (Result None); every match of the
            // seven other groups already has a result once the cup starts.
            Assert.All(cup.Groups, group => Assert.All(group.Matches, match =>
                Assert.Equal(group == cup.UserTeamGroup, match.Result == MatchResult.None)));
            Assert.Equal(1, SavedFile.Load<PlayerStatistics>(data, DataFileNames.PlayerStatisticsDataFileName).Participations);

            string groupStage = Screens(output, "GroupStage").Single();
            // Expected table: the saved group's teams in their saved order, positions 1 to 4,
            // names upper-cased and every count zero, since nothing is played yet.
            string table = string.Join("\n", cup.UserTeamGroup.Teams.Select((team, i) =>
                "  _positionHolder: " + (i + 1) + "\n  _nameHolder: " + team.Name.ToUpper()
                + "\n  _matchesHolder: 0\n  _winsHolder: 0\n  _drawsHolder: 0\n  _losesHolder: 0\n  _pointsHolder: 0"));
            Assert.Contains("_groupLabel: " + char.ToUpper(cup.UserTeamGroup.GroupChar) + "\n  _currentGroupMatchNumber: 1\n" + table, groupStage);
            // Six lines with a home score of 0, matching the 4 × 3 / 2 = 6 matches a group of four
            // plays.
            Assert.Equal(6, groupStage.Split('\n').Count(line => line == "  _homeScoreHolder: 0"));
            string currentMatch = "_homeTeamNameHolder: " + cup.CurrentMatch.HomeTeam.Name.ToUpper()
                + "\n  _guestTeamNameHolder: " + cup.CurrentMatch.GuestTeam.Name.ToUpper();
            // The user's team plays the first match; the group stage screen ends with it,
            // upper-cased, and the next match screen repeats it under the group match title.
            Assert.Contains("BRAZIL", currentMatch);
            Assert.EndsWith(currentMatch, groupStage);
            Assert.Contains(currentMatch + "\n  _commonMatchTitle: GROUP - MATCH 1", Screens(output, "NextMatch").Single());
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void ContinueAfterRestartBringsBackTheSameGroupStage()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            string first = Run(data, players, StartCup, "screen");
            // The second run continues the saved cup instead of starting a new one.
            string second = Run(data, players, "screen", "click StartScreen.OnContinueButtonClicked", "screen");

            // With a saved cup the start screen shows the team without its number, so no team
            // picking; the group stage printed after continuing must match the first run's block
            // line for line.
            string start = Screens(second, "Start").Single();
            Assert.Contains("_teamNameHolder: BRAZIL", start);
            Assert.DoesNotContain("_currentTeamNumberHolder", start);
            Assert.Equal(Screens(first, "GroupStage").Single(), Screens(second, "GroupStage").Single());
            Assert.DoesNotContain("Error:", first + second);
        }

        [Fact]
        public void NewGameWarningDropsTheSavedCupForANewOne()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            // The first run only starts a cup, leaving it saved; its current match is read back to
            // check the warning screen.
            Run(data, players, StartCup);
            var saved = SavedFile.Load<CupData>(data, DataFileNames.CupDataFileName);

            // Starting a new game over a saved cup shows the warning; confirming it drops the cup,
            // the start screen offers the team choice again from Brazil, number 1, and the next
            // start makes a new cup, counted as a second participation.
            string output = Run(data, players,
                "screen", "click StartScreen.OnStartNewGameButtonClicked", "screen",
                "click NewLeageWarningScreen.OnStartNewLeageButtonClicked", "screen", StartCup, "screen");

            // The warning names the saved cup's stage and current match by the teams' short names.
            Assert.Contains("_currentStageInfo: GROUP - MATCH 1\n  _homeTeamNameHolder: " + saved.CurrentMatch.HomeTeam.ShortName
                + "\n  _guestTeamNameHolder: " + saved.CurrentMatch.GuestTeam.ShortName, Screens(output, "NewGameWarningScreen").Single());
            List<string> start = Screens(output, "Start");
            Assert.DoesNotContain("_currentTeamNumberHolder", start[0]);
            Assert.Contains(Chosen("BRAZIL", 1), start[1]);
            Assert.Contains("_currentGroupMatchNumber: 1", Screens(output, "GroupStage").Single());
            Assert.Equal(2, SavedFile.Load<PlayerStatistics>(data, DataFileNames.PlayerStatisticsDataFileName).Participations);
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void CupSelectionShowsTheTournamentsAndUnlocksOnlyWithEnoughCoins()
        {
            string data = PlayerRun.NewDataFolder();
            string players = TestServer.NewPlayersFile();
            // Unlocking with no coins changes nothing; the watched ad brings 100 coins, enough for
            // the unlock, which then spends them all.
            string first = Run(data, players,
                "click UIInputHandler.OnSelectCupButtonClicked", "screen",
                "click TournamentsStorage.UnlockCupFeature 1", "screen",
                "click UIInputHandler.OnWatchAdForCoinsButtonClicked", "screen",
                "click TournamentsStorage.UnlockCupFeature 1", "screen");
            // A restart reopens the selection to check that the unlock and the spent coins were
            // saved.
            string second = Run(data, players, "click UIInputHandler.OnSelectCupButtonClicked", "screen");

            // A locked cup prints its price after its reward; an open one has no price line, so
            // Advanced's reward is followed at once by the next cup's title, SemiPro.
            const string AdvancedLocked = "_title: Advanced\n  _reward: 150\n  _priceToUnlock: 100\n";
            const string AdvancedOpen = "_title: Advanced\n  _reward: 150\n  _title: SemiPro";
            List<string> selection = Screens(first, "CupSelection");
            // Fresh data: 0 coins, Amateur first with reward 100, Advanced locked at 100, and the
            // list ending with Legend, priced 25000.
            Assert.StartsWith("  _currencyValue: 0\n  _title: Amateur\n  _reward: 100\n  " + AdvancedLocked, selection[0]);
            Assert.EndsWith("_title: Legend\n  _reward: 50000\n  _priceToUnlock: 25000", selection[0]);
            Assert.Equal(selection[0], selection[1]);
            Assert.Contains("_currencyValue: 100\n", selection[2]);
            Assert.Contains(AdvancedLocked, selection[2]);
            Assert.Contains("_currencyValue: 0\n", selection[3]);
            Assert.Contains(AdvancedOpen, selection[3]);
            string afterRestart = Screens(second, "CupSelection").Single();
            Assert.Contains("_currencyValue: 0\n", afterRestart);
            Assert.Contains(AdvancedOpen, afterRestart);
            Assert.DoesNotContain("Error:", first + second);
        }
    }
}
