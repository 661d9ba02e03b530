/*
 * Row of the DataPool table. One downloaded content file: its name, kind, path and weight. The
 * default constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class DataPool
    {
        private int _id;
        private string _name;
        private DataPoolType _type;
        private string _path;
        private int _weight;

        public DataPool()
        {
            _id = -1;
            _name = string.Empty;
            _path = string.Empty;
            _weight = -1;
        }

        public DataPool(int id, string name, DataPoolType type, string path, int weight)
        {
            _id = id;
            _name = name;
            _type = type;
            _path = path;
            _weight = weight;
        }

        public int Id { get { return _id; } }

        public string Name { get { return _name; } }

        public DataPoolType Type { get { return _type; } }

        public string Path { get { return _path; } }

        public int Weight { get { return _weight; } }
    }
}
