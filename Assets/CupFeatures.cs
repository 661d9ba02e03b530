/*
 * Serializable settings that size a cup: group count and size, how many teams from each group go
 * through, the number of knockout stages and the level cap. The copy constructor copies every
 * field, including TournamentType and Reward, so the cup can change its own copy without touching
 * the caller's settings.
 */
using System;

[Serializable]
public class CupFeatures : CompetitionFeatures
{
    public int MaxTeamLevel;
    public int TeamsInGroupCount;
    public int GroupsCount;
    public int TeamsInGroupToPlayOffCount;
    public int PlayOffStagesCount;
    public TournamentResult LasTournamentResult;
    public bool IsUnlocked;
    public int PriceToUnlock;

    public CupFeatures()
    {

    }

    public CupFeatures(CupFeatures competitionFeatures):base(competitionFeatures)
    {
        TournamentType = competitionFeatures.TournamentType;
        MaxTeamLevel = competitionFeatures.MaxTeamLevel;
        TeamsInGroupCount = competitionFeatures.TeamsInGroupCount;
        GroupsCount = competitionFeatures.GroupsCount;
        TeamsInGroupToPlayOffCount = competitionFeatures.TeamsInGroupToPlayOffCount;
        PlayOffStagesCount = competitionFeatures.PlayOffStagesCount;
        LasTournamentResult = competitionFeatures.LasTournamentResult;
        IsUnlocked = competitionFeatures.IsUnlocked;
        PriceToUnlock = competitionFeatures.PriceToUnlock;
        Reward = competitionFeatures.Reward;
    }
}
