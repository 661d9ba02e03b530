/*
 * Row of the AllSeasonsInfo table. One season's name and its start and end dates as text. The
 * default constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class AllSeasonsInfo
    {
        private int _id;
        private int _seasonId;
        private string _name;
        private string _start;
        private string _end;

        public AllSeasonsInfo()
        {
            _id = -1;
            _seasonId = -1;
            _name = string.Empty;
            _start = string.Empty;
            _end = string.Empty;
        }

        public AllSeasonsInfo(int id, int seasonId, string name, string start, string end)
        {
            _id = id;
            _seasonId = seasonId;
            _name = name;
            _start = start;
            _end = end;
        }

        public int Id { get { return _id; } }

        public int SeasonId { get { return _seasonId; } }

        public string Name { get { return _name; } }

        public string Start { get { return _start; } }

        public string End { get { return _end; } }
    }
}
