/*
 * Holds the session id returned with an error code; the id is an empty string by default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class AuthorizationResponse : BaseResponse
    {
        private string _sessionId;

        public AuthorizationResponse()
        {
            _sessionId = string.Empty;
        }

        /// <summary>
        /// Passes error to BaseResponse and stores sessionId as given.
        /// </summary>
        public AuthorizationResponse(int error, string sessionId) : base(error)
        {
            _sessionId = sessionId;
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
    }
}
