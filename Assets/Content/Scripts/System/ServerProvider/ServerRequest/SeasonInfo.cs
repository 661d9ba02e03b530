/*
 * Describes one season: an integer seasonId, a name, and start and end values kept as strings
 * without parsing. The defaults are -1 and empty strings. AllSeasonsInfoResponse carries an array
 * of these.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class SeasonInfo
    {
        private int _seasonId;
        private string _name;
        /// <summary>
        /// Kept as raw text, in whatever format the reply sends; a caller that needs dates must
        /// parse them and handle the empty default.
        /// </summary>
        private string _start;
        private string _end;

        public SeasonInfo()
        {
            _seasonId = -1;
            _name = string.Empty;
            _start = string.Empty;
            _end = string.Empty;
        }

        /// <summary>
        /// Stores all four values unchanged.
        /// </summary>
        public SeasonInfo(int seasonId, string name, string start, string end)
        {
            _seasonId = seasonId;
            _name = name;
            _start = start;
            _end = end;
        }

        public int seasonId
        {
            get
            {
                return _seasonId;
            }

            set
            {
                _seasonId = value;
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

        public string start
        {
            get
            {
                return _start;
            }

            set
            {
                _start = value;
            }
        }

        public string end
        {
            get
            {
                return _end;
            }

            set
            {
                _end = value;
            }
        }
    }
}
