/*
 * A round-robin group: every pair of teams is given one fixture at construction, and the group
 * gets a random letter. Matches reference the same team objects as Teams, so sorting the array
 * reorders the table without changing fixtures.
 */
using System;

[Serializable]
public class Group<T> where T : Team
{
    private readonly Match<T>[] _matches;
    private readonly T[] _teams;

    private readonly char[] _groupChars =
    {
        'A',
        'B',
        'C',
        'D',
        'E',
        'F',
        'G',
        'H'
    };

    public Group(T[] teams, int teamsInGroup)
    {
        _teams = teams;
        // _teams must be assigned first, because match generation reads it.
        _matches = GetGeneratedMatches(teamsInGroup);
        GroupChar = _groupChars[UnityEngine.Random.Range(0, _groupChars.Length)];
    }

    public T[] Teams
    {
        get { return _teams; }
    }

    public Match<T>[] Matches
    {
        get { return _matches; }
    }
    
    public char GroupChar { get; private set; }

    public Match<T>[] GetGeneratedMatches(int teamsInGroup)
    {
        // For n teams this is n(n-1)/2: with 4 teams, 4!/2!/2! = 24/2/2 = 6, filled as
        // (0,1),(0,2),(0,3),(1,2),(1,3),(2,3) with the lower index at home.
        var generatedMatches = new Match<T>[GetNumberOfMatchesInGroup(teamsInGroup)];

        var currentMatchIndex = 0;
        for (var i = 0; i < teamsInGroup; i++)
        {
            for (var j = i + 1; j < teamsInGroup; j++)
            {
                generatedMatches[currentMatchIndex++] = new Match<T>(_teams[i], _teams[j]);
            }
        }
        
        return generatedMatches;
    }

    public void Sort()
    {
        Array.Sort(Teams);
    }
    
    public Group<T> GetSortedInstance()
    {
        Sort();

        return this;
    }

    private long GetNumberOfMatchesInGroup(int teamsInGroup)
    {
        return MathUtility.Factorial(teamsInGroup) / MathUtility.Factorial(teamsInGroup - 2) /
               MathUtility.Factorial(2);
    }
}
