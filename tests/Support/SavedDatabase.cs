/*
 * Reads one value from the local database that a run of the game left in its save folder.
 */
using System.IO;
using Microsoft.Data.Sqlite;

namespace Tests.Support
{
    public static class SavedDatabase
    {
        public static string Query(string data, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(data, "freeKickDB.db") + ";Pooling=False"))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar().ToString();
            }
        }
    }
}
