/*
 * Wraps an array of SeasonInfo records; the parameterless constructor gives an empty array rather
 * than null.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class AllSeasonsInfoResponse : BaseResponse
    {
        private SeasonInfo[] _data;

        public AllSeasonsInfoResponse()
        {
            _data = new SeasonInfo[0];
        }

        /// <summary>
        /// Takes no error argument, so the base constructor leaves error at -1.
        /// </summary>
        public AllSeasonsInfoResponse(SeasonInfo[] data)
        {
            _data = data;
        }

        public SeasonInfo[] data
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
