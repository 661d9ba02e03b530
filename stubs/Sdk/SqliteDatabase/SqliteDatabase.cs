/*
 * Stand-in for the SqliteDatabase class of the SQLite wrapper for Unity, over Microsoft.Data.Sqlite.
 * The database file lives in Application.persistentDataPath; when it is absent it is made by
 * running the schema SQL text of the same name (freeKickDB.db from freeKickDB.sql) in
 * Application.streamingAssetsPath. Each query opens its own connection, without pooling, so no
 * handle stays on the file once a query is done.
 */
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    private readonly string _connectionString;

    public SqliteDatabase(string dbFileName)
    {
        var path = Path.Combine(Application.persistentDataPath, dbFileName);
        var builder = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false };
        _connectionString = builder.ToString();

        if (!File.Exists(path))
        {
            var schemaName = Path.GetFileNameWithoutExtension(dbFileName) + ".sql";
            var schemaPath = Path.Combine(Application.streamingAssetsPath, schemaName);
            ExecuteQuery(File.ReadAllText(schemaPath));
        }
    }

    /// <summary>
    /// Runs the statement (or statements) and returns the rows of the result with their column
    /// names; a statement that returns no rows gives an empty table. NULL comes back as null.
    /// </summary>
    public DataTable ExecuteQuery(string query)
    {
        var table = new DataTable();

        using (var connection = new SqliteConnection(_connectionString))
        {
            connection.Open();

            using (var command = connection.CreateCommand())
            {
                command.CommandText = query;

                using (var reader = command.ExecuteReader())
                {
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i));
                    }

                    while (reader.Read())
                    {
                        var row = new DataRow();

                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            row[table.Columns[i]] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        }

                        table.Rows.Add(row);
                    }
                }
            }
        }

        return table;
    }
}
