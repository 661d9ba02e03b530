/*
 * One localization key record: an integer keyId, the key string and a description, defaulting to
 * -1 and empty strings. Instances arrive in DictionaryResponse.localizationKeyList. The id
 * property here is named keyId, while Localization names its id property keysId, so the two JSON
 * keys differ.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class LocalizationKeyResponse
    {
        private int _keyId;
        private string _key;
        private string _description;

        public LocalizationKeyResponse()
        {
            _keyId = -1;
            _key = string.Empty;
            _description = string.Empty;
        }

        /// <summary>
        /// Stores the three values unchanged, null strings included.
        /// </summary>
        public LocalizationKeyResponse(int keyId, string key, string description)
        {
            _keyId = keyId;
            _key = key;
            _description = description;
        }

        public int keyId
        {
            get
            {
                return _keyId;
            }

            set
            {
                _keyId = value;
            }
        }

        public string key
        {
            get
            {
                return _key;
            }

            set
            {
                _key = value;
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
