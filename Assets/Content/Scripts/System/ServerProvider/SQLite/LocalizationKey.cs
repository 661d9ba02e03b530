/*
 * Row of the LocalizationKey table. One key of the translated texts. The default constructor sets
 * ints to -1 and strings to empty, the mark of an empty table; the full constructor takes the
 * columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class LocalizationKey
    {
        private int _id;
        private int _keyId;
        private string _key;

        public LocalizationKey()
        {
            _id = -1;
            _keyId = -1;
            _key = string.Empty;
        }

        public LocalizationKey(int id, int keyId, string key)
        {
            _id = id;
            _keyId = keyId;
            _key = key;
        }

        public int Id { get { return _id; } }

        public int KeyId { get { return _keyId; } }

        public string Key { get { return _key; } }
    }
}
