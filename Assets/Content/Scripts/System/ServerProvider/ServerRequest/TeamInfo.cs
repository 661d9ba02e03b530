/*
 * One team record: an integer id, a name and a short name, a ranking value and a difficulty value.
 * Instances arrive in DictionaryResponse.teamsList. TeamRanking and TournamentList refer to teams
 * by a teamId integer rather than by TeamInfo. Numeric defaults are -1 and strings are empty.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class TeamInfo
    {
        private int _id;
        private string _name;
        private int _ranking;
        private string _shortName;
        private int _difficulty;

        public TeamInfo()
        {
            _id = -1;
            _name = string.Empty;
            _ranking = -1;
            _shortName = string.Empty;
            // -1 for ranking and difficulty stays when a reply omits them, so it is distinct from
            // 0.
            _difficulty = -1;
        }

        /// <summary>
        /// The score argument is stored as ranking, so callers pass the ranking value under that
        /// name.
        /// </summary>
        public TeamInfo(int id, string name, int score, string shortName, int difficulty)
        {
            _id = id;
            _name = name;
            _ranking = score;
            _shortName = shortName;
            _difficulty = difficulty;
        }

        public int id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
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

        public int ranking
        {
            get
            {
                return _ranking;
            }

            set
            {
                _ranking = value;
            }
        }

        public string shortName
        {
            get
            {
                return _shortName;
            }

            set
            {
                _shortName = value;
            }
        }

        public int difficulty
        {
            get
            {
                return _difficulty;
            }

            set
            {
                _difficulty = value;
            }
        }
    }
}
