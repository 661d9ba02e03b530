/*
 * One knockout round: the given teams are paired into matches at construction, either in the order
 * given or after a shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class PlayOffStage<T> where T : Team
{
    private readonly T[] _teams;
    
    private readonly bool _generateRandomMatches;

    public PlayOffStage(T[] teams, bool useRandomMode)
    {
        _teams = teams;

        _generateRandomMatches = useRandomMode; 
        
        Matches = GetGeneratedMatches();
    }

    public Match<T>[] Matches { get; set; }

    private Match<T>[] GetGeneratedMatches()
    {
        return CreateMatches(_generateRandomMatches ? GetShuffledTeams() : _teams);
    }

    private static Match<T>[] CreateMatches(IList<T> teams)
    {
        // Consecutive teams meet, (0,1), (2,3) and so on, with the first of each pair at home.
        // With an odd count, such as 5 teams, 5/2 = 2 matches are made and the last team gets
        // none.
        var matches = new Match<T>[teams.Count / 2];

        for (var i = 0; i < teams.Count / 2; i++)
        {
            matches[i] = new Match<T>(teams[i * 2], teams[i * 2 + 1]);
        }

        return matches;
    }

    private T[] GetShuffledTeams()
    {
        return new Random().Shuffle(_teams);
    }
}
