/*
 * Holds an array of TeamRanking entries returned with the error code.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class TeamRankingResponse : BaseResponse
    {
        private TeamRanking[] _data;

        public TeamRankingResponse()
        {
            // Empty array by default, so data is non-null unless it is set to null.
            _data = new TeamRanking[0];
        }

        public TeamRankingResponse(int error, TeamRanking[] data) : base(error)
        {
            _data = data;
        }

        public TeamRanking[] data
        {
            get
            {
                return _data;
            }

            set
            {
                _data = value;
            }
        }
    }
}
