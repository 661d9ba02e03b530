/*
 * Adds a languagesId to Localization, so each entry carries a text, a key id and a language id.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class LocalizationsResponse : Localization
    {
        private int _languagesId;

        /// <summary>
        /// The base default runs first, leaving data empty and keysId at -1.
        /// </summary>
        public LocalizationsResponse()
        {
            _languagesId = -1;
        }

        /// <summary>
        /// The argument order differs from the base: data, then languagesId, then keysId.
        /// </summary>
        public LocalizationsResponse(string data, int languagesId, int keysId) : base(data, keysId)
        {
            _languagesId = languagesId;
        }

        public int languagesId
        {
            get
            {
                return _languagesId;
            }

            set
            {
                _languagesId = value;
            }
        }
    }
}
