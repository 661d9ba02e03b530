/*
 * Pairs a text value, data, with the integer keysId it belongs to; the defaults are an empty
 * string and -1. LocalizationsResponse extends it with a language id.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class Localization
    {
        private string _data;
        private int _keysId;

        public Localization()
        {
            _data = string.Empty;
            _keysId = -1;
        }

        /// <summary>
        /// Takes the text first and the key id second; LocalizationsResponse passes them in this
        /// order.
        /// </summary>
        public Localization(string data, int keysId)
        {
            _data = data;
            _keysId = keysId;
        }

        public string data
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

        public int keysId
        {
            get
            {
                return _keysId;
            }

            set
            {
                _keysId = value;
            }
        }
    }
}
