/*
 * The server call a request makes. Requests send the member name as "call", so the names are the
 * wire values.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public enum CallType
    {
        Default,
        Version,
        GetDictionaries,
        Hash,
        Registration,
        Authorization,
        GetSeasonEndTime,
        GetSeasonFinalData,
        GetAllSeasonInfo,
        GetTeamRankings,
        GetCountryRankings,
        GetWorldRankings,
        AddId,
        ChangeCountry,
        SetRankings
    }
}
