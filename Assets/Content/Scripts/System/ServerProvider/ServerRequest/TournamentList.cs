/*
 * Links one tournamentsId to one teamId, so a tournament with several teams appears as several
 * entries in DictionaryResponse.tournamentsList. Both ids default to -1.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class TournamentList
    {
        private int _tournamentsId;
        private int _teamId;

        public TournamentList()
        {
            _tournamentsId = -1;
            _teamId = -1;
        }

        /// <summary>
        /// Stores both ids unchanged; no check is made that they exist elsewhere.
        /// </summary>
        public TournamentList(int tournamentsId, int teamId)
        {
            _tournamentsId = tournamentsId;
            _teamId = teamId;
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

        public int teamId
        {
            get
            {
                return _teamId;
            }

            set
            {
                _teamId = value;
            }
        }
    }
}
