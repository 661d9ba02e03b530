/*
 * Holds an array of SeasonFinalData, one per season, returned with the error code.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonFinalDataResponse : BaseResponse
    {
        private SeasonFinalData[] _data;

        public SeasonFinalDataResponse()
        {
            _data = new SeasonFinalData[0];
        }

        /// <summary>
        /// Takes no error argument, so error stays at the base default of -1.
        /// </summary>
        public SeasonFinalDataResponse(SeasonFinalData[] data)
        {
            _data = data;
        }

        public SeasonFinalData[] data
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
