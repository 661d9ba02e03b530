/*
 * The group draw of the world cup: the user's team lands in exactly one group, and every group
 * takes two teams from the lower half of the levels and two from the upper half.
 */
using System.Linq;
using System.Reflection;
using Tests.Support;
using Xunit;

[Collection("Engine")]
public class CupDrawTests
{
    private static object Call(Cup cup, string method, params object[] arguments)
    {
        return typeof(Cup).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cup, arguments);
    }

    private static object Field(Cup cup, string name)
    {
        return typeof(Cup).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cup);
    }

    [Fact]
    public void DrawPutsTheUserInOneGroupAndTwoTeamsOfEachHalfInEveryGroup()
    {
        CupFeatures worldCup;
        using (var scene = new SceneObjects())
        {
            scene.Make<TournamentsStorage>("TournamentsStorage");
            worldCup = TournamentsStorage.GetCupFeatures(Tournament.WorldCup);
        }
        // As the server lists them: ten teams of each level, more than the eight groups take.
        Team[] teams = Enumerable.Range(0, 40).Select(i => new Team(i + 1, "Team " + i, "T" + i, 3 - i / 10)).ToArray();

        for (int draw = 0; draw < 60; draw++)
        {
            // The draw needs no scene object, so the cup is not woken as the scene's one.
            var cup = new Cup();
            Call(cup, "InitializeCupParameters", worldCup);
            Call(cup, "InitializeListFields");
            typeof(Cup).GetField("_requiredTeams", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cup, teams);
            cup.SelectUserTeam(draw % 40 + 1);

            Call(cup, "GenerateGroups");

            var groups = (Group<Team>[])Field(cup, "_groups");
            Assert.Equal(worldCup.GroupsCount, groups.Length);
            Assert.Single(groups, group => group.Teams.Contains(cup.UserTeam));
            Assert.All(groups, group => Assert.Equal(2, group.Teams.Count(team => team.Level <= worldCup.MaxTeamLevel / 2)));
            Assert.All(groups, group => Assert.Equal(2, group.Teams.Count(team => team.Level > worldCup.MaxTeamLevel / 2)));
        }
    }
}
