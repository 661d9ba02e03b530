/*
 * Pairs a teamId with a ranking value, both -1 by default. SetRangingRequest sends a list of these
 * and TeamRankingResponse returns an array of them.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class TeamRanking
    {
        private int _teamId;
        private int _ranking;

        /// <summary>
        /// base() here calls object's constructor and adds nothing.
        /// </summary>
        public TeamRanking() : base()
        {
            _teamId = -1;
            _ranking = -1;
        }

        public TeamRanking(int teamId, int ranking)
        {
            _teamId = teamId;
            _ranking = ranking;
        }

        public int teamId
        {
            get
            {
                return _teamId;
            }

            set
            {
                _teamId = value;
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
