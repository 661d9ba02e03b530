/*
 * One fixture between two teams that settles its outcome and writes it into both teams' running
 * tallies. The level-based SimulateMatch overloads pick a result from team levels, apply it to
 * Points, Matches and Won/Lose/Draw counts, then invent a score that agrees with it. The third
 * overload takes a result and score from the caller. Each call adds to the teams again, so a match
 * should be simulated once.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class Match<T> where T : Team
{
    public const int TeamsInMatch = 2;
    /// <summary>
    /// Exclusive upper bound for Random.Range, so raw scores run from 0 to 4.
    /// </summary>
    private const int ScoreUpperLimit = 5;

    public Match(T homeTeam, T guestTeam)
    {
        HomeTeam = homeTeam;
        GuestTeam = guestTeam;
        HomeScore = 0;
        GuestScore = 0;
        Result = MatchResult.None;
    }

    public T HomeTeam { get; private set; }
    
    public T GuestTeam { get; private set; }
    
    public MatchResult Result { get; private set; }

    public int HomeScore { get; private set; }
    public int GuestScore { get; private set; }

    public void SimulateMatch()
    {
        GenerateMatchResult(HomeTeam, GuestTeam);
        HandleMatchResult();
        GenerateScores();
    }

    public void SimulateMatch(bool inPlayOff)
    {
        GenerateMatchResult(HomeTeam, GuestTeam, inPlayOff);
        HandleMatchResult();
        GenerateScores();
    } 

    /// <summary>
    /// A None result throws ArgumentOutOfRangeException in HandleMatchResult before the score is
    /// stored; the given scores are not checked against the result.
    /// </summary>
    public void SimulateMatch(MatchResult matchResult, int homeScore, int guestScore)
    {
        Result = matchResult;
        HandleMatchResult();
        SetScore(homeScore, guestScore);
    }

    private void SetScore(int homeScore, int guestScore)
    {
        HomeScore = homeScore;
        GuestScore = guestScore;
    }

    private void GenerateScores()
    {
        GenerateScoreByResult(Result);
    }

    private void GenerateScoreByResult(MatchResult result)
    {
        var firstScore = GetRandomScore();
        var secondScore = GetRandomScore();

        // Breaking a tie keeps win and loss scores apart and can lift a score to 5. Rolls 2 and 2
        // become 3 and 2, giving 3:2 for Won, 2:3 for Lose and 3:3 for Draw, since a draw uses the
        // larger roll for both.
        if (firstScore == secondScore)
        {
            firstScore++;
        }

        switch (result)
        {
            case MatchResult.Won:
                HomeScore = Math.Max(firstScore, secondScore);
                GuestScore = Math.Min(firstScore, secondScore);
                break;
            case MatchResult.Lose:
                HomeScore = Math.Min(firstScore, secondScore);
                GuestScore = Math.Max(firstScore, secondScore);
                break;
            case MatchResult.Draw:
                HomeScore = GuestScore = Math.Max(firstScore, secondScore);
                break;

            default:
                break;
        }
    }

    private int GetRandomScore()
    {
        return UnityEngine.Random.Range(0, ScoreUpperLimit);
    }

    private void GenerateMatchResult(T homeTeam, T guestTeam)
    {
        MatchResult matchResult;

        var homeTeamLevel = homeTeam.Level;
        var guestTeamLevel = guestTeam.Level;

        // A higher home level gives Won, a lower one gives Lose, and equal levels give Draw,
        // before RandomizeExistingResult may change it.
        if (homeTeamLevel > guestTeamLevel)
        {
            matchResult = MatchResult.Won;
        }
        else
        {
            matchResult = homeTeamLevel < guestTeamLevel ? MatchResult.Lose : MatchResult.Draw;
        }
        
        RandomizeExistingResult(homeTeam, guestTeam, matchResult);
    }

    private void RandomizeExistingResult(T homeTeam, T guestTeam, MatchResult result)
    {
        // When the result's numeric value equals the guest level clamped between the numeric
        // values of Won and Draw, it is replaced by the home level clamped the same way and cast
        // back; otherwise the level-based result stands.
        Result = (int)result == Mathf.Clamp(guestTeam.Level, (int) MatchResult.Won, (int) MatchResult.Draw)
            ? (MatchResult) Mathf.Clamp(homeTeam.Level, (int) MatchResult.Won, (int) MatchResult.Draw)
            : result;
    }

    private void GenerateMatchResult(T homeTeam, T guestTeam, bool inPlayOffMode)
    {
        var homeTeamLevel = homeTeam.Level;
        var guestTeamLevel = guestTeam.Level;

        // The play-off variant never starts from Draw: equal levels count as a home loss.
        var matchResult = homeTeamLevel > guestTeamLevel ? MatchResult.Won : MatchResult.Lose;
        
        RandomizeExistingResult(homeTeam, guestTeam, matchResult);
    }

    /// <summary>
    /// Won credits the home team and Lose the guest. A win adds WinPoints, a draw adds DrawPoints
    /// to each side, and a loss only counts the match.
    /// </summary>
    private void HandleMatchResult()
    {
        switch (Result)
        {
            case MatchResult.Won:
                HandleVictory(HomeTeam);
                HandleDefeat(GuestTeam);
                break;
            
            case MatchResult.Lose:
                HandleVictory(GuestTeam);
                HandleDefeat(HomeTeam);
                break;
            
            case MatchResult.Draw:
                HandleTeamDraw(HomeTeam);
                HandleTeamDraw(GuestTeam);
                break;
            
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static void HandleVictory(T team)
    {
        team.Points += CupParameters.WinPoints;
        team.Matches++;
        team.Won++;
    }

    private static void HandleDefeat(T team)
    {
        team.Matches++;
        team.Lose++;
    }

    private static void HandleTeamDraw(T team)
    {
        team.Matches++;
        team.Points += CupParameters.DrawPoints;
        team.Draw++;
    }

    /// <summary>
    /// Turns a result into the other team's view of it; None gives None.
    /// </summary>
    public static MatchResult ReverseMatchResult(MatchResult matchResult)
    {
        switch (matchResult)
        {
            case MatchResult.Won:
                return MatchResult.Lose;
            
            case MatchResult.Lose:
                return MatchResult.Won;
            
            case MatchResult.Draw:
                return MatchResult.Draw;

            case MatchResult.None:
                break;
            
            default:
                throw new ArgumentOutOfRangeException("matchResult", matchResult, null);
        }

        return MatchResult.None;
    }
}
