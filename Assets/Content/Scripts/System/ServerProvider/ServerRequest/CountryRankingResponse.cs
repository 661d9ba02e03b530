/*
 * Holds an array of PlayerRanking entries with the error code; the element type is the same as in
 * PlayerRankingResponse, not CountryRanking.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class CountryRankingResponse : BaseResponse
    {
        private PlayerRanking[] _data;

        public CountryRankingResponse()
        {
            // Empty array by default, so data is non-null unless a reply or caller sets it to
            // null.
            _data = new PlayerRanking[0];
        }

        public CountryRankingResponse(int error, PlayerRanking[] data) : base(error)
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
