/*
 * Row of the ContinentsList table. One continent's name and description; its members are
 * lower-case like the dictionary reply. The default constructor sets ints to -1 and strings to
 * empty, the mark of an empty table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class ContinentsList
    {
        private int _id;
        private string _name;
        private string _description;
        private int _continentsId;

        public ContinentsList()
        {
            _id = -1;
            _name = string.Empty;
            _description = string.Empty;
            _continentsId = -1;
        }

        public ContinentsList(int id, string name, string description, int continentsId)
        {
            _id = id;
            _name = name;
            _description = description;
            _continentsId = continentsId;
        }

        public int id { get { return _id; } }

        public string name { get { return _name; } }

        public string description { get { return _description; } }

        public int continentsId { get { return _continentsId; } }
    }
}
