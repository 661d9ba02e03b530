/*
 * Row of the LastEntrySeason table. The season the player last entered; the table keeps the one
 * seeded row, id 1. The default constructor sets ints to -1 and strings to empty, the mark of an
 * empty table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class LastEntrySeason
    {
        private int _id;
        private int _seasonId;

        public LastEntrySeason()
        {
            _id = -1;
            _seasonId = -1;
        }

        public LastEntrySeason(int id, int seasonId)
        {
            _id = id;
            _seasonId = seasonId;
        }

        public int Id { get { return _id; } }

        public int SeasonId { get { return _seasonId; } }
    }
}
