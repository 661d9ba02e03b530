/*
 * A country or continent entry of the dictionary reply: its id, name and description, with the
 * lower-case names of the JSON keys.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class LocatInfo
    {
        private int _id;
        private string _name;
        private string _description;

        public LocatInfo()
        {
            _id = -1;
            _name = string.Empty;
            _description = string.Empty;
        }

        public int id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public string description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }
    }
}
