/*
 * Row of the AllHashData table. The hashes of the art, sound and configs content last taken from
 * the server. The default constructor sets ints to -1 and strings to empty, the mark of an empty
 * table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class AllHashData
    {
        private int _id;
        private string _art;
        private string _sound;
        private string _configs;

        public AllHashData()
        {
            _id = -1;
            _art = string.Empty;
            _sound = string.Empty;
            _configs = string.Empty;
        }

        public AllHashData(int id, string art, string sound, string configs)
        {
            _id = id;
            _art = art;
            _sound = sound;
            _configs = configs;
        }

        public int Id { get { return _id; } }

        public string Art { get { return _art; } }

        public string Sound { get { return _sound; } }

        public string Configs { get { return _configs; } }
    }
}
