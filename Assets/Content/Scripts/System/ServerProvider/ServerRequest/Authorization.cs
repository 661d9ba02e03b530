/*
 * Pairs a type string with a name string, both empty by default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class Authorization
    {
        private string _type;
        private string _name;

        public Authorization()
        {
            _type = string.Empty;
            _name = string.Empty;
        }

        /// <summary>
        /// ToString stores the name of the AuthorizationType member, not its numeric value, so type
        /// holds text such as the member's identifier.
        /// </summary>
        public Authorization(AuthorizationType type, string name)
        {
            _type = type.ToString();
            _name = name;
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

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
    }
}
