/*
 * A team's fixed identity and level plus its mutable group-stage standings, sortable so the best
 * team comes first.
 */
using System;

[Serializable]
public class Team : IComparable<Team>
{
    private readonly int _teamId;
    private readonly string _name;
    private readonly string _shortName;
    private readonly int _level;
	
	/// <summary>
	/// Gives id -1, empty names and level 0.
	/// </summary>
	public Team()
	{
		_teamId = -1;
	    _name = string.Empty;
	    _shortName = string.Empty;
	    _level = 0;
	}
	
    public Team(int teamId, string name, string shortName, int level)
    {
        _teamId = teamId;
        _name = name;
        _shortName = shortName;
        _level = level;
    }

    // NOTE: We could extract this fieleds into 
    // a unsorted team class according to OOP convention.
    public int Matches { get; set; }
    public int Points { get; set; }
    public int Won { get; set; }
    public int Lose { get; set; }
    public int Draw { get; set; }
    public int Group { get; set; }
    public int TeamId { get { return _teamId; } }
    public string Name { get { return _name; } }
    public string ShortName { get { return _shortName; } }
    public int Level { get { return _level; } }
    public static readonly int MaxLevel = 3;

    /// <summary>
    /// Default behavior: Team with higher score should go first.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    public int CompareTo(Team other)
    {
        // Order: more points first, then more wins, then lower id. Example: two teams on 6 points
        // with 2 and 1 wins put the 2-win team first; equal points and wins fall back to id, so
        // distinct ids never tie.
        if (Points.CompareTo(other.Points) != 0)
        {
            return -Points.CompareTo(other.Points);
        }

        if (Won.CompareTo(other.Won) != 0)
        {
            return -Won.CompareTo(other.Won);
        }

        return _teamId.CompareTo(other._teamId);
    }

    /// <summary>
    /// Equality and the hash use only level and id, not names or standings, so a team stays equal
    /// to itself as its results change.
    /// </summary>
    protected bool Equals(Team other)
    {
        return _level == other._level && _teamId == other._teamId;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            return (_level * 397) ^ _teamId;
        }
    }

    /// <summary>
    /// Clears standings and group but keeps identity and level.
    /// </summary>
    public void ResetData()
    {
        Matches = 0;
        Points = 0;
        Won = 0;
        Lose = 0;
        Draw = 0;
        Group = 0;
    }
}
