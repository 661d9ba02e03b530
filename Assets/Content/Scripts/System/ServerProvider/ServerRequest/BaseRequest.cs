/*
 * Root of the request types; it holds the call name as a string, which subclasses fill through the
 * CallType constructor.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    using Newtonsoft.Json;

    public class BaseRequest
    {
        /// <summary>
        /// Protected so derived request types can read or replace the call name directly.
        /// </summary>
        protected string _call;

        public BaseRequest()
        {
            _call = CallType.Default.ToString();
        }

        public BaseRequest(CallType call)
        {
            _call = call.ToString();
        }

        public string call
        {
            get
            {
                return _call;
            }

            set
            {
                _call = value;
            }
        }
    }
}
