/*
 * Finalist entry for a player: the position and ranking from SeasonFinalists plus a player name
 * and a country id. SeasonFinalData holds an array of these.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonPlayersFinalistsData : SeasonFinalists
    {
        private string _playerName;
        private int _countryId;

        /// <summary>
        /// Passes -1 for position and ranking explicitly; the defaults are the same as the base
        /// parameterless constructor's.
        /// </summary>
        public SeasonPlayersFinalistsData() : base(-1, -1)
        {
            _playerName = string.Empty;
            _countryId = -1;
        }

        /// <summary>
        /// Position and ranking go to the base; name and country id are stored here.
        /// </summary>
        public SeasonPlayersFinalistsData(int position, int ranking, string playerName, int countryId) : base(position, ranking)
        {
            _playerName = playerName;
            _countryId = countryId;
        }

        public string playerName
        {
            get
            {
                return _playerName;
            }

            set
            {
                _playerName = value;
            }
        }

        public int countryId
        {
            get
            {
                return _countryId;
            }

            set
            {
                _countryId = value;
            }
        }
    }
}
