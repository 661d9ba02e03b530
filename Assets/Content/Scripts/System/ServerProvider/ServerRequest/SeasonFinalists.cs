/*
 * Base for finalist entries, holding a position and a ranking, both -1 by default.
 * SeasonTeamsFinalistsData adds a team id; SeasonPlayersFinalistsData adds a player name and
 * country id.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonFinalists
    {
        private int _position;
        private int _ranking;

        public SeasonFinalists()
        {
            _position = -1;
            _ranking = -1;
        }

        /// <summary>
        /// Subclasses call this from both of their constructors.
        /// </summary>
        public SeasonFinalists(int position, int ranking)
        {
            _position = position;
            _ranking = ranking;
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
