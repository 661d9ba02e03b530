/*
 * The play-off rules of the cup: the qualifiers are each group's top two, a drawn play-off match
 * sends the guest through, and the final's result ends the cup won or in second place for the
 * user as the home and as the guest side.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the Engine collection, so these tests never run at the same time as the others that use
/// the engine and static state.
/// </summary>
[Collection("Engine")]
public class PlayOffRulesTests
{
    private static Cup NewCup(int groupsCount, int playOffStagesCount)
    {
        // The object is inactive when the Cup is added, so Unity does not run the Cup's Awake; the
        // test sets the fields itself.
        var gameObject = new GameObject("Cup");
        gameObject.SetActive(false);
        var cup = gameObject.AddComponent<Cup>();
        // Four teams to a group, of which the top two go through.
        Set(cup, "_cupFeatures", new CupFeatures
        {
            GroupsCount = groupsCount,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            PlayOffStagesCount = playOffStagesCount
        });
        return cup;
    }

    private static void Set(object target, string name, object value)
    {
        // Sets only fields declared on Cup.
        typeof(Cup).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static object Call(Cup cup, string name)
    {
        // Invokes with no arguments, so only parameterless methods can be called; the cup argument
        // is ignored for static ones.
        return typeof(Cup).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(cup, null);
    }

    private static Team[] MakeTeams(int firstId)
    {
        // Four teams with ids firstId to firstId + 3, for example 1 to 4.
        return Enumerable.Range(firstId, 4).Select(id => new Team(id, "Team " + id, "T" + id, 0)).ToArray();
    }

    [Fact]
    public void ThePlayOffIsSeededWithEachGroupsTopTwo()
    {
        var cup = NewCup(2, 3);
        var first = new Group<Team>(MakeTeams(1), CupParameters.TeamsInGroup);
        var second = new Group<Team>(MakeTeams(5), CupParameters.TeamsInGroup);
        // In each group the last two teams win every match they play.
        foreach (var group in new[] { first, second })
        {
            // The leaders are the last two teams: ids 3 and 4 in the first group, 7 and 8 in the
            // second.
            var leaders = group.Teams.Skip(2).ToArray();
            foreach (var match in group.Matches)
            {
                bool homeLeads = leaders.Contains(match.HomeTeam);
                bool guestLeads = leaders.Contains(match.GuestTeam);
                // Two leaders or two others draw; otherwise the leader wins. For example, home 3
                // against guest 1 is Won, and 3 against 4 is a Draw.
                match.SimulateMatch(homeLeads == guestLeads ? MatchResult.Draw : homeLeads ? MatchResult.Won : MatchResult.Lose, 1, 1);
            }
        }
        Set(cup, "_groups", new[] { first, second });

        // Sorting has to come before the selection, which takes the first two teams of each group.
        Call(cup, "SortTeamsInGroups");
        var qualifiers = (Team[])Call(cup, "GetTeamsForPlayOff");

        Assert.Equal(new[] { 3, 4, 7, 8 }, qualifiers.Select(team => team.TeamId).OrderBy(id => id));
        // Listed group by group.
        Assert.Equal(new[] { 3, 4 }, qualifiers.Take(2).Select(team => team.TeamId).OrderBy(id => id));
    }

    [Fact]
    public void ADrawnPlayOffMatchSendsTheGuestThrough()
    {
        var teams = MakeTeams(1);
        // A stage of two teams has a single match, with teams[0] at home and teams[1] as the
        // guest.
        var stage = new PlayOffStage<Team>(teams.Take(2).ToArray(), false);
        stage.Matches[0].SimulateMatch(MatchResult.Draw, 1, 1);

        // GetPlayOffStageWinners is static, so it is invoked with a null target.
        var winners = (Team[])typeof(Cup).GetMethod("GetPlayOffStageWinners", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { stage.Matches });

        Assert.Equal(new[] { teams[1] }, winners);
    }

    [Theory]
    [InlineData(true, MatchResult.Won, "won")]
    [InlineData(true, MatchResult.Lose, "second")]
    [InlineData(false, MatchResult.Lose, "won")]
    [InlineData(false, MatchResult.Won, "second")]
    public void TheFinalsResultIsReadForTheUsersSide(bool userIsHome, MatchResult homeResult, string expected)
    {
        var cup = NewCup(8, 4);
        var teams = MakeTeams(1);
        var final = new Match<Team>(teams[0], teams[1]);
        final.SimulateMatch(homeResult, 2, 1);
        Set(cup, "_userTeam", userIsHome ? teams[0] : teams[1]);
        Set(cup, "_currentMatch", final);
        // Stage 3 of a four-stage cup, so the check treats this match as the final.
        Set(cup, "_currentPlayOffStage", 3);
        Set(cup, "_isActive", true);
        string outcome = null;
        // Each handler writes its own word, so the assertion shows which event fired; if none
        // fires, outcome stays null.
        Action won = () => outcome = "won";
        Action second = () => outcome = "second";
        Action lost = () => outcome = "lost";
        Cup.OnUserWon += won;
        Cup.OnUserTookSecondPlace += second;
        Cup.OnUserLose += lost;
        try
        {
            Call(cup, "CheckForFinalMatchResult");
        }
        finally
        {
            // The events are static, so the handlers are removed in finally and cannot reach later
            // tests even if the check throws.
            Cup.OnUserWon -= won;
            Cup.OnUserTookSecondPlace -= second;
            Cup.OnUserLose -= lost;
        }

        Assert.Equal(expected, outcome);
    }
}
