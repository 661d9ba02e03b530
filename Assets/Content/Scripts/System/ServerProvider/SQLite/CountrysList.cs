/*
 * Row of the CountrysList table. One country's name and description; its members are lower-case
 * like the dictionary reply. The default constructor sets ints to -1 and strings to empty, the
 * mark of an empty table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class CountrysList
    {
        private int _id;
        private string _name;
        private string _description;
        private int _countryId;

        public CountrysList()
        {
            _id = -1;
            _name = string.Empty;
            _description = string.Empty;
            _countryId = -1;
        }

        public CountrysList(int id, string name, string description, int countryId)
        {
            _id = id;
            _name = name;
            _description = description;
            _countryId = countryId;
        }

        public int id { get { return _id; } }

        public string name { get { return _name; } }

        public string description { get { return _description; } }

        public int countryId { get { return _countryId; } }
    }
}
