/*
 * One tournament record: an integer tournamentsId and a name, defaulting to -1 and an empty
 * string. It is the element type of DictionaryResponse.tournaments.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class TournamentInfo
    {
        private int _tournamentsId;
        private string _name;

        public TournamentInfo()
        {
            _tournamentsId = -1;
            _name = string.Empty;
        }

        /// <summary>
        /// Stores the id and name unchanged.
        /// </summary>
        public TournamentInfo(int tournamentsId, string name)
        {
            _tournamentsId = tournamentsId;
            _name = name;
        }

        public int tournamentsId
        {
            get
            {
                return _tournamentsId;
            }

            set
            {
                _tournamentsId = value;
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
