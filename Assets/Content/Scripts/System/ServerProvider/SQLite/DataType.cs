/*
 * Row of the DataType table. One kind of downloaded content. The default constructor sets ints to
 * -1 and strings to empty, the mark of an empty table; the full constructor takes the columns in
 * table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class DataType
    {
        private int _id;
        private DataPoolType _type;

        public DataType()
        {
            _id = -1;
        }

        public DataType(int id, DataPoolType type)
        {
            _id = id;
            _type = type;
        }

        public int Id { get { return _id; } }

        public DataPoolType Type { get { return _type; } }
    }
}
