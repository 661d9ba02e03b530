/*
 * Pairs a country id with a ranking value; both are -1 by default, and a deserialized record that
 * omits a key keeps that value.
 */
namespace Assets.Content.Scripts.System.ServerProvider.ServerRequest
{
    public class CountryRanking
    {
        private int _countryId;
        private int _ranking;

        public CountryRanking()
        {
            _countryId = -1;
            _ranking = -1;
        }

        /// <summary>
        /// The levelPoints argument is stored as ranking, so ranking holds whatever value the
        /// caller passes under that name.
        /// </summary>
        public CountryRanking(int countryId, int levelPoints)
        {
            _countryId = countryId;
            _ranking = levelPoints;
        }

        public int countryId
        {
            get
            {
                return _countryId;
            }

            set
            {
                _countryId = value;
            }
        }

        public int ranking
        {
            get
            {
                return _ranking;
            }

            set
            {
                _ranking = value;
            }
        }
    }
}
