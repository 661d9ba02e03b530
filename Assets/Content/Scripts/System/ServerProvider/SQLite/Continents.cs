/*
 * Row of the Continents table. Links one country to its continent. The default constructor sets
 * ints to -1 and strings to empty, the mark of an empty table; the full constructor takes the
 * columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class Continents
    {
        private int _id;
        private int _countryId;
        private int _continentId;

        public Continents()
        {
            _id = -1;
            _countryId = -1;
            _continentId = -1;
        }

        public Continents(int id, int countryId, int continentId)
        {
            _id = id;
            _countryId = countryId;
            _continentId = continentId;
        }

        public int Id { get { return _id; } }

        public int CountryId { get { return _countryId; } }

        public int ContinentId { get { return _continentId; } }
    }
}
