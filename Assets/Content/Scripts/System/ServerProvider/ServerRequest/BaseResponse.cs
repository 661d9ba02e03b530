/*
 * Base of every response type, holding the integer error code from the server.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class BaseResponse
    {
        private int _error;

        public BaseResponse()
        {
            // A deserialized reply without an error key keeps -1, and RequestManager treats any
            // value other than 0 as a server error.
            _error = -1;
        }

        public BaseResponse(int error)
        {
            _error = error;
        }

        public int error
        {
            get
            {
                return _error;
            }

            set
            {
                _error = value;
            }
        }
    }
}
