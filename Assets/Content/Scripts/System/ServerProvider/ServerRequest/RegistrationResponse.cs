/*
 * Holds a registration reply: a login id, a session id and a country id beside the error code. The
 * defaults are empty strings and a country id of -1.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class RegistrationResponse : BaseResponse
    {
        private string _loginId;
        private string _sessionId;
        private int _countryId;

        public RegistrationResponse()
        {
            _loginId = string.Empty;
            _sessionId = string.Empty;
            // These defaults remain when a deserialized reply omits the matching key.
            _countryId = -1;
        }

        /// <summary>
        /// Passes error to BaseResponse and stores the three values as given.
        /// </summary>
        public RegistrationResponse(int error, string loginId, string sessionId, int countryId) : base(error)
        {
            _loginId = loginId;
            _sessionId = sessionId;
            _countryId = countryId;
        }

        public string loginId
        {
            get
            {
                return _loginId;
            }

            set
            {
                _loginId = value;
            }
        }

        public string sessionId
        {
            get
            {
                return _sessionId;
            }

            set
            {
                _sessionId = value;
            }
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
