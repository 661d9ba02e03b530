/*
 * The local database tables, named exactly as the tables, because the member name is written into
 * the DELETE statements.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public enum TableName
    {
        RankingsPool,
        DataPool,
        DataInfo,
        DataType,
        CountrysList,
        ContinentsList,
        Continents,
        PlayerStatistic,
        CountryRankings,
        PlayerInfo,
        TeamsRankings,
        RequestPool,
        Languages,
        LocalizationKey,
        WorldRankings,
        SeasonEndTime,
        SeasonTeamsFinalists,
        AllSeasonsInfo,
        Tournaments,
        TournamentsList,
        LastEntrySeason,
        AllHashData
    }
}
