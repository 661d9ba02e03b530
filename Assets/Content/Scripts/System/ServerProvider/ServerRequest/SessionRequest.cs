/*
 * Adds a session id to BaseRequest, and AddIdRequest, ChangeCountryRequest and SetRangingRequest
 * build on it. The id is empty by default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SessionRequest : BaseRequest
    {
        /// <summary>
        /// Protected so subclasses can set it directly as well as through the property.
        /// </summary>
        protected string _sessionId;

        public SessionRequest()
        {
            _sessionId = string.Empty;
        }

        public SessionRequest(CallType call, string sessionId) : base(call)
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
