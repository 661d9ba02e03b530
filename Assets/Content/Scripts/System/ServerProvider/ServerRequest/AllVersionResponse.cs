/*
 * Holds a reply with two strings, db and cont, an integer build and a critical flag, on top of the
 * error code from BaseResponse. Its parameterless constructor gives empty strings, build -1 and
 * critical false.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class AllVersionResponse : BaseResponse
    {
        private string _db;
        private string _cont;
        private int _build;
        private bool _critical;

        public AllVersionResponse()
        {
            _db = string.Empty;
            _cont = string.Empty;
            // When a deserialized reply omits these keys, build stays -1 and critical stays false,
            // so -1 can be told apart from any build number the reply does send.
            _build = -1;
            _critical = false;
        }

        /// <summary>
        /// Passes error to BaseResponse; the other four values are stored unchanged, with no
        /// checks.
        /// </summary>
        public AllVersionResponse(int error, string db, string cont, int build, bool critical) : base(error)
        {
            _db = db;
            _cont = cont;
            _build = build;
            _critical = critical;
        }

        public string db
        {
            get
            {
                return _db;
            }

            set
            {
                _db = value;
            }
        }

        public string cont
        {
            get
            {
                return _cont;
            }

            set
            {
                _cont = value;
            }
        }

        public int build
        {
            get
            {
                return _build;
            }

            set
            {
                _build = value;
            }
        }

        public bool critical
        {
            get
            {
                return _critical;
            }

            set
            {
                _critical = value;
            }
        }
    }
}
