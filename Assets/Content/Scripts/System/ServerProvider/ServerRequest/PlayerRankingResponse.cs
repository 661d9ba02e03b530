/*
 * Holds an array of PlayerRanking entries returned with the error code.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class PlayerRankingResponse : BaseResponse
    {
        private PlayerRanking[] _data;

        public PlayerRankingResponse()
        {
            // Empty array by default, so data is non-null unless it is set to null.
            _data = new PlayerRanking[0];
        }

        public PlayerRankingResponse(int error, PlayerRanking[] data) : base(error)
        {
            _data = data;
        }

        public PlayerRanking[] data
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
