/*
 * Stand-in for a player record kept by the game server: the login it registered with, the ids
 * added later (by type: Facebook, Mobile), the country and the ranking total.
 */
using System.Collections.Generic;

namespace GameServerStandIn
{
    public class PlayerAccount
    {
        private readonly string _login;
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();
        private int _countryId;
        private int _ranking;

        public PlayerAccount(string login, int countryId, int ranking)
        {
            _login = login;
            _countryId = countryId;
            _ranking = ranking;
        }

        public string Login
        {
            get { return _login; }
        }

        /// <summary>
        /// Ids added by AddId, by AuthorizationType name.
        /// </summary>
        public Dictionary<string, string> Ids
        {
            get { return _ids; }
        }

        public int CountryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        public int Ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }

        /// <summary>
        /// The name shown in the rankings: a numeric login shows as "player" and the login, the
        /// way the game names the player itself.
        /// </summary>
        public string Name
        {
            get
            {
                int number;
                return int.TryParse(_login, out number) ? "player" + _login : _login;
            }
        }
    }
}
