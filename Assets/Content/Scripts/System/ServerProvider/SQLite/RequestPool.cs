/*
 * Row of the RequestPool table. A server request waiting to be made, stored by its name. The
 * default constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class RequestPool
    {
        private int _id;
        private ServerProviderCurrentReques _name;

        public RequestPool()
        {
            _id = -1;
        }

        public RequestPool(int id, ServerProviderCurrentReques name)
        {
            _id = id;
            _name = name;
        }

        public int Id { get { return _id; } }

        public ServerProviderCurrentReques Name { get { return _name; } }
    }
}
