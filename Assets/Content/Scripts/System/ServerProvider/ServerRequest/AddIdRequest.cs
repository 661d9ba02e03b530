/*
 * Carries a session-bound request whose data list holds Authorization entries, sent with the call
 * name and session id from SessionRequest. The two shorter constructors start with an empty list,
 * so data is non-null unless a caller passes or sets null.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using global::System.Collections.Generic;

    public class AddIdRequest : SessionRequest
    {
        private List<Authorization> _data;

        public AddIdRequest()
        {
            _data = new List<Authorization>();
        }

        public AddIdRequest(CallType call, string sessionId) : base(call, sessionId)
        {
            _data = new List<Authorization>();
        }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list show in
        /// data.
        /// </summary>
        public AddIdRequest(CallType call, string sessionId, List<Authorization> data) : base(call, sessionId)
        {
            _data = data;
        }

        public List<Authorization> data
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
