/*
 * One language record: an integer languagesId with a name and a description. It does not extend
 * BaseResponse; it is the element type of DictionaryResponse.languagesList. Defaults are -1 and
 * empty strings.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class LanguagesResponse
    {
        private int _languagesId;
        private string _name;
        private string _description;

        public LanguagesResponse()
        {
            // -1 stays when a deserialized record has no languagesId key, so it is distinct from
            // any id the record does send.
            _languagesId = -1;
            _name = string.Empty;
            _description = string.Empty;
        }

        /// <summary>
        /// Stores all three values unchanged, null strings included.
        /// </summary>
        public LanguagesResponse(int languagesId, string name, string description)
        {
            _languagesId = languagesId;
            _name = name;
            _description = description;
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

        public string description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }
    }
}
