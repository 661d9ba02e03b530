/*
 * Holds an array of WorldRanking entries returned with the error code.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class WorldRankingsResponse : BaseResponse
    {
        private WorldRanking[] _data;

        public WorldRankingsResponse()
        {
            _data = new WorldRanking[0];
        }

        /// <summary>
        /// Takes no error argument, so error stays at the base default of -1.
        /// </summary>
        public WorldRankingsResponse(WorldRanking[] data)
        {
            _data = data;
        }

        public WorldRanking[] data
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
