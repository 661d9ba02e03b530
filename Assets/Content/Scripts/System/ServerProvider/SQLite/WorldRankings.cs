/*
 * Read-only world ranking entry: a row id, a country id, a position, a name and a ranking value.
 * The default constructor sets every int to -1 and the name to empty. The full constructor is the
 * only way to set values, since no property has a setter.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite {
    public class WorldRankings {

        private int _id;
        private int _countryId;
        private int _position;
        private string _name;
        private int _ranking;

        public WorldRankings () {
            _id = -1;
            _countryId = -1;
            _position = -1;
            _name = string.Empty;
            _ranking = -1;
        }

        /// <summary>
        /// Position and Ranking are stored separately, and nothing here links them or checks their
        /// ranges.
        /// </summary>
        public WorldRankings ( int id, int countryId, int position, string name, int ranking ) {
            _id = id;
            _countryId = countryId;
            _position = position;
            _name = name;
            _ranking = ranking;
        }

        public int Id { get { return _id; } }

        public int CountryId { get { return _countryId; } }

        public int Position { get { return _position; } }

        public string Name { get { return _name; } }

        public int Ranking { get { return _ranking; } }
    }
}
