/*
 * Row of the SeasonTeamsFinalists table. One team's final place and ranking in a past season. The
 * default constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class SeasonTeamsFinalists
    {
        private int _id;
        private int _seasonId;
        private int _teamId;
        private int _position;
        private int _ranking;

        public SeasonTeamsFinalists()
        {
            _id = -1;
            _seasonId = -1;
            _teamId = -1;
            _position = -1;
            _ranking = -1;
        }

        public SeasonTeamsFinalists(int id, int seasonId, int teamId, int position, int ranking)
        {
            _id = id;
            _seasonId = seasonId;
            _teamId = teamId;
            _position = position;
            _ranking = ranking;
        }

        public int Id { get { return _id; } }

        public int SeasonId { get { return _seasonId; } }

        public int TeamId { get { return _teamId; } }

        public int Position { get { return _position; } }

        public int Ranking { get { return _ranking; } }
    }
}
