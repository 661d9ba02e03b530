/*
 * Row of the RankingsPool table. A team ranking waiting to be sent to the server. The default
 * constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class RankingsPool
    {
        private int _id;
        private int _teamId;
        private int _ranking;

        public RankingsPool()
        {
            _id = -1;
            _teamId = -1;
            _ranking = -1;
        }

        public RankingsPool(int id, int teamId, int ranking)
        {
            _id = id;
            _teamId = teamId;
            _ranking = ranking;
        }

        public int Id { get { return _id; } }

        public int TeamId { get { return _teamId; } }

        public int Ranking { get { return _ranking; } }
    }
}
