/*
 * One entry of a ranking list: a name, a ranking value and a position, with an empty string and -1
 * as defaults. It is the element type of both PlayerRankingResponse and CountryRankingResponse.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class PlayerRanking
    {
        private string _name;
        private int _ranking;
        private int _position;

        public PlayerRanking()
        {
            _name = string.Empty;
            // -1 stays when a deserialized entry omits ranking or position, so it is distinct from
            // a real 0.
            _ranking = -1;
            _position = -1;
        }

        /// <summary>
        /// Stores the values unchanged, in name, ranking, position order.
        /// </summary>
        public PlayerRanking(string name, int ranking, int position)
        {
            _name = name;
            _ranking = ranking;
            _position = position;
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
    }
}
