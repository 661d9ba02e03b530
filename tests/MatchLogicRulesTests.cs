/*
 * The match rules MatchLogic decides a match by: when a side can no longer catch up, when the next
 * shot is a match ball, and the rating points of a won, drawn and lost match.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class MatchLogicRulesTests
{
    private static MatchLogic NewMatch(int turnsCount, int goalsMe, int goalsAi)
    {
        var gameObject = new GameObject("MatchLogic");
        gameObject.SetActive(false);
        var match = gameObject.AddComponent<MatchLogic>();
        Set(match, "_turnsCount", turnsCount);
        Set(match, "_countGoalMe", goalsMe);
        Set(match, "_countGoalAI", goalsAi);
        return match;
    }

    private static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static T Call<T>(object target, string name)
    {
        return (T)target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
    }

    [Theory]
    // Before the user's shot of round 4, 3-0: two rounds cannot make up three goals.
    [InlineData(6, 3, 0, false)]
    [InlineData(6, 3, 1, true)]
    // Before the opponent's shot of round 4, 4-1: its two shots left cannot make up three.
    [InlineData(7, 4, 1, false)]
    [InlineData(7, 4, 2, true)]
    // Behind: two rounds left cannot make up three goals; before the opponent's shot of round 4
    // the user's one shot left can make up one goal, not two.
    [InlineData(6, 0, 3, false)]
    [InlineData(7, 2, 3, true)]
    [InlineData(7, 1, 3, false)]
    [InlineData(9, 4, 4, true)]
    public void ASideThatCannotCatchUpEndsTheMatch(int turnsCount, int goalsMe, int goalsAi, bool goesOn)
    {
        Assert.Equal(goesOn, Call<bool>(NewMatch(turnsCount, goalsMe, goalsAi), "StillCanWin"));
    }

    [Theory]
    [InlineData(6, 3, 1, true)]
    [InlineData(6, 2, 1, false)]
    [InlineData(7, 2, 3, true)]
    // Level before the very last shot of the regular rounds, and not before the one ahead of it.
    [InlineData(9, 4, 4, true)]
    [InlineData(8, 4, 4, false)]
    public void TheNextShotIsAMatchBallWhenItCanDecideTheMatch(int turnsCount, int goalsMe, int goalsAi, bool matchBall)
    {
        Assert.Equal(matchBall, Call<bool>(NewMatch(turnsCount, goalsMe, goalsAi), "NextShotIsMatchBall"));
    }

    [Theory]
    [InlineData(MatchResult.Won, 3, false, 3)]
    [InlineData(MatchResult.Draw, 2, false, 6)]
    [InlineData(MatchResult.Lose, 0, false, 2)]
    // In the play-off the stage (here the semi-final, stage 2) adds to the multiplier.
    [InlineData(MatchResult.Won, 2, true, 6)]
    public void RatingPointsFollowTheResultTheGoalsAndTheStage(MatchResult result, int goalsMe, bool inPlayOff, int points)
    {
        var cupObject = new GameObject("Cup");
        cupObject.SetActive(false);
        var cup = cupObject.AddComponent<Cup>();
        var stages = new PlayOffStage<Team>[4];
        if (inPlayOff)
        {
            stages[0] = new PlayOffStage<Team>(new Team[0], false);
            Set(cup, "_currentPlayOffStage", 2);
        }
        Set(cup, "_playOffStages", stages);
        Cup.Instance = cup;
        var match = NewMatch(10, goalsMe, 0);
        Set(match, "_matchResult", result);

        Call<object>(match, "CountAfterMatchRatingPoints");

        Assert.Equal(points, (int)match.GetType().GetField("_afterMatchPoints", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(match));
    }
}
