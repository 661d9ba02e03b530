/*
 * Builds a request carrying a list of Authorization entries and a check flag beside the call name.
 * Because it extends BaseRequest directly, unlike AddIdRequest, it has no session id. The default
 * gives an empty list and check false.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using global::System.Collections.Generic;

    public class AuthorizationRequest : BaseRequest
    {
        private List<Authorization> _data;
        private bool _check;

        public AuthorizationRequest()
        {
            _data = new List<Authorization>();
            _check = false;
        }

        /// <summary>
        /// Keeps the caller's list itself, so later edits to that list change data.
        /// </summary>
        public AuthorizationRequest(CallType call, List<Authorization> data, bool check) : base(call)
        {
            _data = data;
            _check = check;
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

        public bool check
        {
            get
            {
                return _check;
            }

            set
            {
                _check = value;
            }
        }
    }
}
