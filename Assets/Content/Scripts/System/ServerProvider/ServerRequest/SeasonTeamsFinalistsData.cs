/*
 * Finalist entry for a team: the position and ranking from SeasonFinalists plus a teamId, all -1
 * by default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonTeamsFinalistsData : SeasonFinalists
    {
        private int _teamId;

        public SeasonTeamsFinalistsData() : base(-1, -1)
        {
            _teamId = -1;
        }

        /// <summary>
        /// Position and ranking go to the base; teamId is stored here.
        /// </summary>
        public SeasonTeamsFinalistsData(int position, int ranking, int teamId) : base(position, ranking)
        {
            _teamId = teamId;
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
    }
}
