/*
 * Holds two integers, playerRanking and teamRanking, returned with the error code. Both start at
 * -1 and keep that value when a deserialized reply omits them.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SetRankingResponse : BaseResponse
    {
        private int _playerRanking;
        private int _teamRanking;

        public SetRankingResponse()
        {
            _playerRanking = -1;
            _teamRanking = -1;
        }

        /// <summary>
        /// Passes error to BaseResponse and stores both rankings unchanged.
        /// </summary>
        public SetRankingResponse(int error, int playerRanking, int teamRanking) : base(error)
        {
            _playerRanking = playerRanking;
            _teamRanking = teamRanking;
        }

        public int playerRanking
        {
            get
            {
                return _playerRanking;
            }

            set
            {
                _playerRanking = value;
            }
        }

        public int teamRanking
        {
            get
            {
                return _teamRanking;
            }

            set
            {
                _teamRanking = value;
            }
        }
    }
}
