/*
 * Holds two identifier strings, a mobile id and a Facebook id, both empty by default.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class PlayerIdentiytData
    {
        private string _mobileId;
        private string _facebookId;

        public PlayerIdentiytData()
        {
            _mobileId = string.Empty;
            _facebookId = string.Empty;
        }

        public PlayerIdentiytData(string mobileId, string facebookId)
        {
            _mobileId = mobileId;
            _facebookId = facebookId;
        }

        /// <summary>
        /// Unlike most types here its properties are PascalCase, so JSON written from them with
        /// Newtonsoft's default settings uses the keys MobileId and FacebookId.
        /// </summary>
        public string MobileId
        {
            get
            {
                return _mobileId;
            }

            set
            {
                _mobileId = value;
            }
        }

        public string FacebookId
        {
            get
            {
                return _facebookId;
            }

            set
            {
                _facebookId = value;
            }
        }
    }
}
