/*
 * The server provider as the game sees it: the requests that send the player's new ids, country,
 * rankings and match statistics, and the reload of the season's final data.
 */
using System.Collections.Generic;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;

namespace Assets.Content.Scripts.System.ServerProvider
{
    public interface IServerProviderGameLogick
    {
        void AddNewId(string facebookId, string mobileId);

        void ChangeCountry(int countryId);

        void SetRankings(List<TeamRanking> teamRanking);

        void SetPlayerStatistic(PlayerStatistic data);

        void ReloadSeasonFinalData();
    }
}
