/*
 * Pairs a country id with a continent id, and is used as the element type of
 * DictionaryResponse.continents. Despite its name it does not extend BaseResponse and has no error
 * code. Both ids start at -1.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class ContinentsResponse
    {
        private int _countryId;
        private int _continentId;

        public ContinentsResponse()
        {
            _countryId = -1;
            _continentId = -1;
        }

        /// <summary>
        /// The countyId parameter fills countryId.
        /// </summary>
        public ContinentsResponse(int countyId, int continentId)
        {
            _countryId = countyId;
            _continentId = continentId;
        }

        public int countryId
        {
            get
            {
                return _countryId;
            }

            set
            {
                _countryId = value;
            }
        }

        public int continentId
        {
            get
            {
                return _continentId;
            }

            set
            {
                _continentId = value;
            }
        }
    }
}
