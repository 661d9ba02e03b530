/*
 * Row of the CountryRankings table. One player's place in the rankings of the user's country. The
 * default constructor sets ints to -1 and strings to empty, the mark of an empty table; the full
 * constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class CountryRankings
    {
        private int _id;
        private string _name;
        private int _ranking;
        private int _position;

        public CountryRankings()
        {
            _id = -1;
            _name = string.Empty;
            _ranking = -1;
            _position = -1;
        }

        public CountryRankings(int id, string name, int ranking, int position)
        {
            _id = id;
            _name = name;
            _ranking = ranking;
            _position = position;
        }

        public int Id { get { return _id; } }

        public string Name { get { return _name; } }

        public int Ranking { get { return _ranking; } }

        public int Position { get { return _position; } }
    }
}
