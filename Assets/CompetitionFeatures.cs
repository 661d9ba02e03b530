/*
 * Abstract serializable base holding a competition's team names, difficulty inputs and reward; the
 * copy constructor shares the source's team array and difficulty values but leaves TournamentType
 * and Reward at their defaults.
 */
using System;

[Serializable]
public abstract class CompetitionFeatures
{
    public Tournament TournamentType;

    public string[] CompetitionTeams;

    public float TeamDifficultyFactor;

    public float HalfLevelMaximum;

    public int Reward;

    protected CompetitionFeatures()
    {
    }

    protected CompetitionFeatures(CompetitionFeatures competitionFeatures)
    {
        CompetitionTeams = competitionFeatures.CompetitionTeams;
        TeamDifficultyFactor = competitionFeatures.TeamDifficultyFactor;
        HalfLevelMaximum = competitionFeatures.HalfLevelMaximum;
    }

    public int TeamsCount
    {
        get
        {
            return CompetitionTeams.Length;
        }
    }
}
