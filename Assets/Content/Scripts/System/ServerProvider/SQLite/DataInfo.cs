/*
 * Row of the DataInfo table. The versions of the database structure and of the downloaded data;
 * the table keeps one row. The default constructor sets ints to -1 and strings to empty, the mark
 * of an empty table; the full constructor takes the columns in table order.
 */
namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
    public class DataInfo
    {
        private int _id;
        private string _baseVersion;
        private string _dataVersion;

        public DataInfo()
        {
            _id = -1;
            _baseVersion = string.Empty;
            _dataVersion = string.Empty;
        }

        public DataInfo(int id, string baseVersion, string dataVersion)
        {
            _id = id;
            _baseVersion = baseVersion;
            _dataVersion = dataVersion;
        }

        public int Id { get { return _id; } }

        public string BaseVersion { get { return _baseVersion; } }

        public string DataVersion { get { return _dataVersion; } }
    }
}
