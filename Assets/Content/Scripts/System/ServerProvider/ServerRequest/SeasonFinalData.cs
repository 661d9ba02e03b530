/*
 * Groups the finalists of one season under its seasonId: an array of team entries and an array of
 * player entries. Both entry types take position and ranking from SeasonFinalists. The default has
 * seasonId -1 and two empty arrays, and SeasonFinalDataResponse carries an array of these.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonFinalData
    {
        private int _seasonId;
        /// <summary>
        /// Team entries add a teamId; player entries below add a player name and country id.
        /// </summary>
        private SeasonTeamsFinalistsData[] _teams;
        private SeasonPlayersFinalistsData[] _players;

        public SeasonFinalData()
        {
            _seasonId = -1;
            _teams = new SeasonTeamsFinalistsData[0];
            _players = new SeasonPlayersFinalistsData[0];
        }

        /// <summary>
        /// Stores both arrays as given, without copying.
        /// </summary>
        public SeasonFinalData(int seasonId, SeasonTeamsFinalistsData[] teams, SeasonPlayersFinalistsData[] players)
        {
            _seasonId = seasonId;
            _teams = teams;
            _players = players;
        }

        public int seasonId
        {
            get
            {
                return _seasonId;
            }

            set
            {
                _seasonId = value;
            }
        }

        public SeasonTeamsFinalistsData[] teams
        {
            get
            {
                return _teams;
            }

            set
            {
                _teams = value;
            }
        }

        public SeasonPlayersFinalistsData[] players
        {
            get
            {
                return _players;
            }

            set
            {
                _players = value;
            }
        }
    }
}
