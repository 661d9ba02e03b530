/*
 * The signed-in player as the screens show it: the country the player plays for, the player's
 * ranking points and the name, which is the identifier the player signed in with.
 */
namespace Assets.Content.Scripts.System
{
    public class PlayerInformation
    {
        private int _countryId;
        private int _ranking;
        private string _name;

        public PlayerInformation(int countryId, int ranking, string name)
        {
            _countryId = countryId;
            _ranking = ranking;
            _name = name;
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

        public string Name
        {
            get { return _name; }
        }
    }
}
