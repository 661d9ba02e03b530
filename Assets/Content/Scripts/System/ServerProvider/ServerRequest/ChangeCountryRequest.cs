/*
 * Session-bound request that carries one country id beside the call name and session id.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class ChangeCountryRequest : SessionRequest
    {
        private int _countryId;

        public ChangeCountryRequest()
        {
            // countryId stays -1 until set when the object is built without arguments.
            _countryId = -1;
        }

        public ChangeCountryRequest(CallType call, string sessionId, int countryId) : base(call, sessionId)
        {
            _countryId = countryId;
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
    }
}
