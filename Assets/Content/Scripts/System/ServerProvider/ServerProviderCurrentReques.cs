/*
 * The server request in flight, so that an offline or failed request can be answered from local
 * data or sent again. The names are stored in the RequestPool table.
 */
namespace Assets.Content.Scripts.System.ServerProvider
{
    public enum ServerProviderCurrentReques
    {
        Default,
        CheckVersion,
        CheckFirstStart,
        LoadDataBase,
        LoadContent,
        LoadArtHash,
        LoadSoundHash,
        LoadConfigsHash,
        Registration,
        Authorization,
        GetPlayerInfo,
        GetPlayerStatistic,
        GetSeasonEndTime,
        GetSeasonFinalData,
        GetAllSeasonInfo,
        GetTeamRankings,
        GetCountryRankings,
        GetWorldRankings,
        AddNewId,
        ChangeCountry,
        SetRankings,
        SetPlayerStatistic
    }
}
