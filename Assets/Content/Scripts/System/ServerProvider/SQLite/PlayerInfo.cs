/*
 * Row of the PlayerInfo table. The player's login, country, ranking and last entrance time; the
 * table keeps one row. The default constructor sets ints to -1 and strings to empty, the mark of
 * an empty table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class PlayerInfo
    {
        private int _id;
        private string _loginId;
        private int _countryId;
        private int _ranking;
        private string _lastEntrance;

        public PlayerInfo()
        {
            _id = -1;
            _loginId = string.Empty;
            _countryId = -1;
            _ranking = -1;
            _lastEntrance = string.Empty;
        }

        public PlayerInfo(int id, string loginId, int countryId, int ranking, string lastEntrance)
        {
            _id = id;
            _loginId = loginId;
            _countryId = countryId;
            _ranking = ranking;
            _lastEntrance = lastEntrance;
        }

        public int Id { get { return _id; } }

        public string LoginId { get { return _loginId; } }

        public int CountryId { get { return _countryId; } }

        public int Ranking { get { return _ranking; } }

        public string LastEntrance { get { return _lastEntrance; } }
    }
}
