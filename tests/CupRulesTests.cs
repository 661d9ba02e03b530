/*
 * The cup rules: group fixtures, points from a simulated match, play-off pairing and winners,
 * and reversing a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// Checks the cup's rules one at a time: the matches a group of four makes, a simulated match's
/// points and tallies, play-off pairing and winners, and reversing a result.
/// </summary>
public class CupRulesTests
{
    public CupRulesTests()
    {
        // xUnit builds a new instance for each test, so this runs before every test, not once for
        // the class.
        TestDataFolder.Use();
    }

    private static Team[] MakeTeams(params int[] levels)
    {
        // Ids start at 1 and names at 0, so MakeTeams(0, 1) gives ids 1 and 2, named "Team 0" and
        // "Team 1", with the given values as the last argument.
        return levels.Select((level, i) => new Team(i + 1, "Team " + i, "T" + i, level)).ToArray();
    }

    [Fact]
    public void GroupOfFourGivesSixMatchesEachPairOnce()
    {
        var group = new Group<Team>(MakeTeams(0, 1, 2, 3), CupParameters.TeamsInGroup);

        // Each pair is written as (smaller id, larger id), so home and away order does not matter
        // when pairs are compared.
        var pairs = group.Matches
            .Select(m => (Math.Min(m.HomeTeam.TeamId, m.GuestTeam.TeamId), Math.Max(m.HomeTeam.TeamId, m.GuestTeam.TeamId)))
            .ToList();

        // Four teams give 4 * 3 / 2 = 6 pairs; six distinct pairs means no pair repeats, and the
        // next check rules out a team playing itself.
        Assert.Equal(6, pairs.Count);
        Assert.Equal(6, pairs.Distinct().Count());
        Assert.All(pairs, p => Assert.NotEqual(p.Item1, p.Item2));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 0)]
    [InlineData(0, 1)]
    [InlineData(2, 3)]
    [InlineData(3, 3)]
    public void SimulatedMatchGivesPointsAndUpdatesBothTeams(int homeLevel, int guestLevel)
    {
        // Twenty runs let several results come up instead of whichever one a single run gives.
        for (var run = 0; run < 20; run++)
        {
            // New teams each run, so each team has played exactly one match when the asserts run.
            var teams = MakeTeams(homeLevel, guestLevel);
            var match = new Match<Team>(teams[0], teams[1]);

            match.SimulateMatch();

            var home = teams[0];
            var guest = teams[1];
            Assert.Equal(1, home.Matches);
            Assert.Equal(1, guest.Matches);
            // A win gives home 3 and guest 0 points, a loss the reverse, a draw 1 each; any other
            // result fails the test.
            switch (match.Result)
            {
                case MatchResult.Won:
                    Assert.Equal((3, 0, 1, 1), (home.Points, guest.Points, home.Won, guest.Lose));
                    Assert.True(match.HomeScore > match.GuestScore);
                    break;
                case MatchResult.Lose:
                    Assert.Equal((0, 3, 1, 1), (home.Points, guest.Points, home.Lose, guest.Won));
                    Assert.True(match.HomeScore < match.GuestScore);
                    break;
                case MatchResult.Draw:
                    Assert.Equal((1, 1, 1, 1), (home.Points, guest.Points, home.Draw, guest.Draw));
                    Assert.Equal(match.HomeScore, match.GuestScore);
                    break;
                default:
                    Assert.Fail("A simulated match has no result.");
                    break;
            }
        }
    }

    [Fact]
    public void PlayOffStagePairsTeamsInListOrder()
    {
        var teams = MakeTeams(0, 1, 2, 3);

        var stage = new PlayOffStage<Team>(teams, false);

        // Consecutive teams are paired, so four teams give two matches: 0 against 1 and 2 against
        // 3.
        Assert.Equal(2, stage.Matches.Length);
        Assert.Same(teams[0], stage.Matches[0].HomeTeam);
        Assert.Same(teams[1], stage.Matches[0].GuestTeam);
        Assert.Same(teams[2], stage.Matches[1].HomeTeam);
        Assert.Same(teams[3], stage.Matches[1].GuestTeam);
    }

    [Fact]
    public void PlayOffStageWinnersAreTheTeamsThatWon()
    {
        var teams = MakeTeams(0, 1, 2, 3);
        var stage = new PlayOffStage<Team>(teams, false);
        // The results are set here, not simulated: the first match is a home win and the second a
        // home loss.
        stage.Matches[0].SimulateMatch(MatchResult.Won, 2, 1);
        stage.Matches[1].SimulateMatch(MatchResult.Lose, 0, 1);

        var winners = CupPlayOffWinners(stage.Matches);

        // The home side of the won match and the guest side of the lost one go through, in match
        // order.
        Assert.Equal(new[] { teams[0], teams[3] }, winners);
    }

    [Fact]
    public void ReverseMatchResultSeesTheGuestSide()
    {
        // Swapping home and guest swaps Won and Lose; Draw and None stay the same.
        Assert.Equal(MatchResult.Lose, Match<Team>.ReverseMatchResult(MatchResult.Won));
        Assert.Equal(MatchResult.Won, Match<Team>.ReverseMatchResult(MatchResult.Lose));
        Assert.Equal(MatchResult.Draw, Match<Team>.ReverseMatchResult(MatchResult.Draw));
        Assert.Equal(MatchResult.None, Match<Team>.ReverseMatchResult(MatchResult.None));
    }

    /// <summary>
    /// The cup's own rule for who goes through, a private step of Cup.
    /// </summary>
    private static Team[] CupPlayOffWinners(IList<Match<Team>> matches)
    {
        // GetMethod returns null if the private method is renamed or made public, and the Invoke
        // below then throws.
        var method = typeof(Cup).GetMethod("GetPlayOffStageWinners", BindingFlags.NonPublic | BindingFlags.Static);
        // The target is null because the method is static.
        return (Team[])method.Invoke(null, new object[] { matches });
    }
}
