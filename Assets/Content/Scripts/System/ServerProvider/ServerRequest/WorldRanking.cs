/*
 * One world ranking entry: a country id, a position, a name and a ranking value. Numeric defaults
 * are -1 and the name is empty. WorldRankingsResponse carries an array of these.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class WorldRanking
    {
        private int _countryId;
        private int _position;
        private string _name;
        private int _ranking;

        public WorldRanking()
        {
            // A reply that omits a key keeps these defaults, so -1 is distinct from a real 0.
            _countryId = -1;
            _position = -1;
            _name = string.Empty;
            _ranking = -1;
        }

        /// <summary>
        /// Stores the values in country id, position, name, ranking order.
        /// </summary>
        public WorldRanking(int countryId, int position, string name, int ranking)
        {
            _countryId = countryId;
            _position = position;
            _name = name;
            _ranking = ranking;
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

        public int position
        {
            get
            {
                return _position;
            }

            set
            {
                _position = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public int ranking
        {
            get
            {
                return _ranking;
            }

            set
            {
                _ranking = value;
            }
        }
    }
}
