/*
 * Request that names a hash type, stored as the name of a HeshType member.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class HashRequest : BaseRequest
    {
        private string _type;

        public HashRequest()
        {
            // Without arguments type is empty, and the call name is the CallType.Default name set
            // by BaseRequest.
            _type = string.Empty;
        }

        public HashRequest(CallType call, HeshType type) : base(call)
        {
            _type = type.ToString();
        }

        public string type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }
    }
}
