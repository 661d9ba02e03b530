/*
 * Row of the Languages table. One language the texts come in. The default constructor sets ints to
 * -1 and strings to empty, the mark of an empty table; the full constructor takes the columns in
 * table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class Languages
    {
        private int _id;
        private int _languagesId;
        private string _name;

        public Languages()
        {
            _id = -1;
            _languagesId = -1;
            _name = string.Empty;
        }

        public Languages(int id, int languagesId, string name)
        {
            _id = id;
            _languagesId = languagesId;
            _name = name;
        }

        public int Id { get { return _id; } }

        public int LanguagesId { get { return _languagesId; } }

        public string Name { get { return _name; } }
    }
}
