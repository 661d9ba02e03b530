/*
 * Row of the SeasonEndTime table. The time left until the current season ends; the table keeps one
 * row. The default constructor sets ints to -1 and strings to empty, the mark of an empty table;
 * the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class SeasonEndTime
    {
        private int _id;
        private int _seasonId;
        private int _days;
        private int _hours;
        private int _minutes;

        public SeasonEndTime()
        {
            _id = -1;
            _seasonId = -1;
            _days = -1;
            _hours = -1;
            _minutes = -1;
        }

        public SeasonEndTime(int id, int seasonId, int days, int hours, int minutes)
        {
            _id = id;
            _seasonId = seasonId;
            _days = days;
            _hours = hours;
            _minutes = minutes;
        }

        public int Id { get { return _id; } }

        public int SeasonId { get { return _seasonId; } }

        public int Days { get { return _days; } }

        public int Hours { get { return _hours; } }

        public int Minutes { get { return _minutes; } }
    }
}
