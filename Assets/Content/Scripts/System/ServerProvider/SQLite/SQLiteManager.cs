/*
 * Reads and writes the game's local SQLite tables through one wrapper that opens a fresh
 * SqliteDatabase on the same file name for every query and keeps only the last result in a shared
 * DataTable field. GetTableValue is the central reader: it selects every row of the table named
 * after the requested type and builds objects column by column. When the table is empty it returns
 * one default object instead, and callers here detect that object by an Id of -1. Write methods
 * insert directly, or read first to choose between insert and update, or clear rows through
 * DestroyOldData before inserting fresh sets. IsCurrentDataBase reuses the reader as a structure
 * check and treats any exception as an out-of-date database.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;



namespace Assets.Content.Scripts.System.ServerProvider.SQLite
{
	/// <summary> 
	/// Sqlite Manager. 
	/// </summary>
    public class SQLiteManager
    {
        #region privet

        /// <summary>
        /// Replaced by a new instance before every query, so no connection object carries over from
        /// one call to the next; each method builds its own before running SQL.
        /// </summary>
        private SqliteDatabase _sqlDb;
        /// <summary>
        /// Holds only the result of the most recent query. Methods such as SetDataInfo call
        /// GetTableValue, which fills this field, and then overwrite it with their own query, so it
        /// is not meaningful to read after a call into another method here.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// The file name passed to every SqliteDatabase built in this class; nothing here reassigns
        /// it, and DataBaseName exposes it read-only.
        /// </summary>
        private string _dataBaseName = "freeKickDB.db";
        private string _constr = string.Empty;

        #endregion

        #region public

        /// <summary>
        /// Opens nothing; the database file is first touched when a method below builds a
        /// SqliteDatabase.
        /// </summary>
        public SQLiteManager()
        {
        }

        public string DataBaseName
        {
            get { return _dataBaseName; }
        }

        private void DeleteRecord(TableName tableName, int id)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // The table name is the enum member's name and the id is written unquoted as an
            // integer, so TableName members must be spelled exactly like the real tables.
            // DestroyOldData and SetPlayerStatistic issue their deletes through this method.
            string query = string.Format("DELETE FROM `{0}` WHERE `id`={1}", tableName.ToString(), id);
            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        // Escape a value for use inside a quoted SQL literal.
        private static string Escape(object value)
        {
            // Doubles each single quote so the value can sit inside '...' in a query, e.g. O'Neil
            // becomes O''Neil. A null value becomes an empty string rather than SQL NULL, so a
            // null field is stored as ''.
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        #region convert

        //Convert string from a byte encoding to another.
        private string ToUTF8(string input)
        {
            // Encodes to UTF-8 bytes and decodes them straight back, so for well-formed text the
            // returned string equals the input; only unpaired surrogate characters change,
            // replaced with U+FFFD by the encoder's default fallback.
            Encoding utf8 = Encoding.UTF8;
            byte[] utfBytes = utf8.GetBytes(input);

            return utf8.GetString(utfBytes, 0, utfBytes.Length);
        }

        /// <summary>
        /// Does the same byte round trip as ToUTF8, logs the result twice to the Unity console and
        /// returns it. GetTableValue calls it only for the name column of CountryRankings, so
        /// reading that table writes two log lines per row.
        /// </summary>
        private string FromUTF8(string input)
        {
            Encoding utf8 = Encoding.UTF8;
            byte[] utfBytes = utf8.GetBytes(input);
            Debug.Log(string.Format("[{0}][FromUTF8]UTF8=>UTF8={1}", GetType().Name, utf8.GetString(utfBytes, 0, utfBytes.Length)));
            Debug.Log(string.Format("[{0}][FromUTF8]UTF8=>UTF8='{1}'", GetType().Name, ToUTF8(utf8.GetString(utfBytes, 0, utfBytes.Length))));
            return ToUTF8(utf8.GetString(utfBytes, 0, utfBytes.Length));
        }
        #endregion


        // Check if the database structure is current
        ///<summary> "false" is returned if the database is not current </summary> 
        //First you need to remove the previously out-of-date data from the database,
        //that if there are no errors in the data. After that, you need to re-request the server for new data.
        public bool IsCurrentDataBase()
        {
            // At the forefront of tables that were added and deleted.
            bool res = true;
                                  
            // Each call selects a whole table and converts every row, so a missing table, too few
            // columns (Columns[n] out of range) or a value that Convert.ToInt32 or Enum.Parse
            // cannot read raises an exception that lands in the catch. The types are read in the
            // listed order and the first failure skips the rest; the returned lists are discarded.
            // AllHashData is not among the types read here, so its table is not checked.
            try
            {
                GetTableValue<RankingsPool>();
                GetTableValue<DataPool>();
                GetTableValue<DataInfo>();
                GetTableValue<DataType>();
                GetTableValue<CountrysList>();
                GetTableValue<ContinentsList>();              
                GetTableValue<Continents>();
                GetTableValue<PlayerStatistic>();
                GetTableValue<CountryRankings>();
                GetTableValue<PlayerInfo>();
                GetTableValue<TeamsRankings>();
                GetTableValue<RequestPool>();
                GetTableValue<Languages>();
                GetTableValue<LocalizationKey>();
                GetTableValue<WorldRankings>();
                GetTableValue<SeasonEndTime>();
                GetTableValue<SeasonTeamsFinalists>();
                GetTableValue<AllSeasonsInfo>();
                GetTableValue<Tournaments>();
                GetTableValue<TournamentsList>();
                GetTableValue<LastEntrySeason>();
            }
            catch 
            {
                // Any exception counts, not only structural ones; one malformed row in an
                // otherwise correct table also makes the database report as not current.
                res = false;
            }

            return res;
        }

        //Destroy Old Data
        public void DestroyOldData<T>(TableName tableName) where T : class
        {
            // Reads through GetTableValue, so T's class name picks the table that is read while
            // tableName picks the table rows are deleted from; both must name the same table. An
            // empty table yields the one placeholder object, which the -1 check below skips.
            List<T> arrayData = GetTableValue<T>();
            
            //destroy old data
            for (int i = 0; i < arrayData.Count; i++)
            {
                // Each supported type exposes its key as Id or id. A type outside this list would
                // leave id at 0, but GetTableValue returns no rows for such a type, so the loop
                // body never runs for it.
                int id = 0;
                if (typeof(T) == typeof(AllHashData))
                {
                    id = (arrayData[i] as AllHashData).Id;
                }
                else if (typeof(T) == typeof(Continents))
                {
                    id = (arrayData[i] as Continents).Id;
                }
                else if (typeof(T) == typeof(ContinentsList))
                {
                    id = (arrayData[i] as ContinentsList).id;
                }
                else if (typeof(T) == typeof(CountryRankings))
                {
                    id = (arrayData[i] as CountryRankings).Id;
                }
                else if (typeof(T) == typeof(CountrysList))
                {
                    id = (arrayData[i] as CountrysList).id;
                }
                else if (typeof(T) == typeof(DataInfo))
                {
                    id = (arrayData[i] as DataInfo).Id;
                }
                else if (typeof(T) == typeof(DataPool))
                {
                    id = (arrayData[i] as DataPool).Id;
                }
                else if (typeof(T) == typeof(DataType))
                {
                    id = (arrayData[i] as DataType).Id;
                }
                else if (typeof(T) == typeof(PlayerInfo))
                {
                    id = (arrayData[i] as PlayerInfo).Id;
                }
                else if (typeof(T) == typeof(RankingsPool))
                {
                    id = (arrayData[i] as RankingsPool).Id;
                }
                else if (typeof(T) == typeof(TeamsRankings))
                {
                    id = (arrayData[i] as TeamsRankings).Id;
                }
                else if (typeof(T) == typeof(RequestPool))
                {
                    id = (arrayData[i] as RequestPool).Id;
                }
                else if (typeof(T) == typeof(PlayerStatistic))
                {
                    id = (arrayData[i] as PlayerStatistic).Id;
                }
                else if (typeof(T) == typeof(Languages))
                {
                    id = (arrayData[i] as Languages).Id;
                }
                else if (typeof(T) == typeof(LocalizationKey))
                {
                    id = (arrayData[i] as LocalizationKey).Id;
                }
                else if (typeof(T) == typeof(WorldRankings))
                {
                    id = (arrayData[i] as WorldRankings).Id;
                }
                else if (typeof(T) == typeof(SeasonEndTime))
                {
                    id = (arrayData[i] as SeasonEndTime).Id;
                }
                else if (typeof(T) == typeof(SeasonTeamsFinalists))
                {
                    id = (arrayData[i] as SeasonTeamsFinalists).Id;
                }
                else if (typeof(T) == typeof(AllSeasonsInfo))
                {
                    id = (arrayData[i] as AllSeasonsInfo).Id;
                }
                else if (typeof(T) == typeof(Tournaments))
                {
                    id = (arrayData[i] as Tournaments).Id;
                }
                else if (typeof(T) == typeof(TournamentsList))
                {
                    id = (arrayData[i] as TournamentsList).Id;
                }
                else if (typeof(T) == typeof(LastEntrySeason))
                {
                    id = (arrayData[i] as LastEntrySeason).Id;
                }

                // An id of -1 is skipped, the value callers here treat as the empty-table
                // placeholder, so an empty table issues no DELETE. Every other row is removed by
                // its own query on its own SqliteDatabase, e.g. 40 rows mean 40 DELETE statements.
                if (id != -1)
                {
                    DeleteRecord(tableName, id);
                }
            }
        }

        // Get value from table
        public List<T> GetTableValue<T>() where T : class

          {

            List<T> tableData = new List<T>();
              
            // Replaces the shared connection and result fields; callers that write afterwards
            // build their own SqliteDatabase rather than reuse this one.
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // The table name is the simple class name of T, e.g. T = WorldRankings selects from
            // `WorldRankings`, so each row class must be named exactly like its table.
            string query = string.Format("SELECT * FROM `{0}`", typeof(T).Name);
            _dataTable = _sqlDb.ExecuteQuery(query);

            // parse output
            for (int i = 0; i < _dataTable.Rows.Count; i++)
            {

                // Columns are read by position, not by name: column 0 is the id and the rest feed
                // constructor arguments in order, so the table's column order must match.
                // Convert.ToInt32 throws on NULL or non-numeric text and Enum.Parse throws on a
                // name the enum lacks, which is what IsCurrentDataBase relies on.
                if (typeof(T) == typeof(AllHashData))
                {
                    tableData.Add(new AllHashData(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[3]].ToString()) as T);
                }
                else if (typeof(T) == typeof(Continents))
                {
                    tableData.Add(new Continents(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]])) as T);
                }
                else if (typeof(T) == typeof(ContinentsList))
                {
                    tableData.Add(new ContinentsList(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]])) as T);
                }
                else if (typeof(T) == typeof(CountryRankings))
                {
                    // Only this branch passes a column through FromUTF8, matching
                    // SetCountryRankings, which writes the name through ToUTF8.
                    tableData.Add(new CountryRankings(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    FromUTF8(_dataTable.Rows[i][_dataTable.Columns[1]].ToString()),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]])) as T);
                }
                else if (typeof(T) == typeof(CountrysList))
                {
                    tableData.Add(new CountrysList(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]])) as T);
                }
                else if (typeof(T) == typeof(DataInfo))
                {
                    tableData.Add(new DataInfo(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString()) as T);
                }
                else if (typeof(T) == typeof(DataPool))
                {
                    // The type column holds the enum member's name as written by SetDataPool, and
                    // Enum.Parse turns it back, so renaming a DataPoolType member makes rows
                    // stored under the old name fail to load.
                    tableData.Add(new DataPool(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    (DataPoolType)Enum.Parse(typeof(DataPoolType), _dataTable.Rows[i][_dataTable.Columns[2]].ToString()),
                                                    _dataTable.Rows[i][_dataTable.Columns[3]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[4]])) as T);
                }
                else if (typeof(T) == typeof(DataType))
                {
                    // DataType stores the same DataPoolType enum by name in column 1 and is parsed
                    // back the same way as DataPool.
                    tableData.Add(new DataType(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    (DataPoolType)Enum.Parse(typeof(DataPoolType), _dataTable.Rows[i][_dataTable.Columns[1]].ToString())) as T);
                }
                else if (typeof(T) == typeof(PlayerInfo))
                {
                    tableData.Add(new PlayerInfo(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[4]].ToString()) as T);
                }
                else if (typeof(T) == typeof(RankingsPool))
                {
                    tableData.Add(new RankingsPool(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]])) as T);
                }
                else if (typeof(T) == typeof(TeamsRankings))
                {
                    tableData.Add(new TeamsRankings(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[1]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[4]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[5]])) as T);
                }
                else if (typeof(T) == typeof(RequestPool))
                {
                    // Column 1 holds the enum name written by SetRequestPool and is parsed back
                    // into ServerProviderCurrentReques.
                    tableData.Add(new RequestPool(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    (ServerProviderCurrentReques)Enum.Parse(typeof(ServerProviderCurrentReques), _dataTable.Rows[i][_dataTable.Columns[1]].ToString())) as T);
                }
                else if (typeof(T) == typeof(PlayerStatistic))
                {
                    tableData.Add(new PlayerStatistic(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[4]])) as T);
                }
                else if (typeof(T) == typeof(Languages))
                {
                    tableData.Add(new Languages(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString()) as T);
                }
                else if (typeof(T) == typeof(LocalizationKey))
                {
                    tableData.Add(new LocalizationKey(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString()) as T);
                }
                else if (typeof(T) == typeof(WorldRankings))
                {
                    tableData.Add(new WorldRankings(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[3]].ToString(),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[4]])) as T);
                }
                else if (typeof(T) == typeof(SeasonEndTime))
                {
                    tableData.Add(new SeasonEndTime(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[4]])) as T);
                }
                else if (typeof(T) == typeof(SeasonTeamsFinalists))
                {
                    tableData.Add(new SeasonTeamsFinalists(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[3]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[4]])) as T);
                }
                else if (typeof(T) == typeof(AllSeasonsInfo))
                {
                    tableData.Add(new AllSeasonsInfo(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                    Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                    _dataTable.Rows[i][_dataTable.Columns[2]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[3]].ToString(),
                                                    _dataTable.Rows[i][_dataTable.Columns[4]].ToString()) as T);
                }
                else if (typeof(T) == typeof(Tournaments))
                {
                    tableData.Add(new Tournaments(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                        _dataTable.Rows[i][_dataTable.Columns[2]].ToString()) as T);
                }
                else if (typeof(T) == typeof(TournamentsList))
                {
                    tableData.Add(new TournamentsList(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[2]])) as T);
                }
                else if (typeof(T) == typeof(LastEntrySeason))
                {
                    tableData.Add(new LastEntrySeason(Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[0]]),
                                                        Convert.ToInt32(_dataTable.Rows[i][_dataTable.Columns[1]])) as T);
                }
                
                
            }
            // An empty table returns a list with one default-constructed object rather than an
            // empty list, so callers can index [0] without a count check; SetDataInfo,
            // SetPlayerInfo and SetSeasonEndTime compare its Id with -1 to tell it from a real
            // row. A T outside the handled types adds nothing in either loop and comes back as an
            // empty list.
            if (tableData.Count == 0)
            {
                if (typeof(T) == typeof(AllHashData))
                {
                    tableData.Add(new AllHashData() as T);
                }
                else if (typeof(T) == typeof(Continents))
                {
                    tableData.Add(new Continents() as T);
                }
                else if (typeof(T) == typeof(ContinentsList))
                {
                    tableData.Add(new ContinentsList() as T);
                }
                else if (typeof(T) == typeof(CountryRankings))
                {
                    tableData.Add(new CountryRankings() as T);
                }
                else if (typeof(T) == typeof(CountrysList))
                {
                    tableData.Add(new CountrysList() as T);
                }
                else if (typeof(T) == typeof(DataInfo))
                {
                    tableData.Add(new DataInfo() as T);
                }
                else if (typeof(T) == typeof(DataPool))
                {
                    tableData.Add(new DataPool() as T);
                }
                else if (typeof(T) == typeof(DataType))
                {
                    tableData.Add(new DataType() as T);
                }
                else if (typeof(T) == typeof(PlayerInfo))
                {
                    tableData.Add(new PlayerInfo() as T);
                }
                else if (typeof(T) == typeof(RankingsPool))
                {
                    tableData.Add(new RankingsPool() as T);
                }
                else if (typeof(T) == typeof(TeamsRankings))
                {
                    tableData.Add(new TeamsRankings() as T);
                }
                else if (typeof(T) == typeof(RequestPool))
                {
                    tableData.Add(new RequestPool() as T);
                }
                else if (typeof(T) == typeof(PlayerStatistic))
                {
                    tableData.Add(new PlayerStatistic() as T);
                }
                else if (typeof(T) == typeof(Languages))
                {
                    tableData.Add(new Languages() as T);
                }
                else if (typeof(T) == typeof(LocalizationKey))
                {
                    tableData.Add(new LocalizationKey() as T);
                }
                else if (typeof(T) == typeof(WorldRankings))
                {
                    tableData.Add(new WorldRankings() as T);
                }
                else if (typeof(T) == typeof(SeasonEndTime))
                {
                    tableData.Add(new SeasonEndTime() as T);
                }
                else if (typeof(T) == typeof(SeasonTeamsFinalists))
                {
                    tableData.Add(new SeasonTeamsFinalists() as T);
                }
                else if (typeof(T) == typeof(AllSeasonsInfo))
                {
                    tableData.Add(new AllSeasonsInfo() as T);
                }
                else if (typeof(T) == typeof(Tournaments))
                {
                    tableData.Add(new Tournaments() as T);
                }
                else if (typeof(T) == typeof(TournamentsList))
                {
                    tableData.Add(new TournamentsList() as T);
                }
                else if (typeof(T) == typeof(LastEntrySeason))
                {
                    tableData.Add(new LastEntrySeason() as T);
                }
            }

            return tableData;
        }

        // PlayerID (login) us Job
        public string GetPlayerIdentity()
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            string query = string.Format("SELECT loginId FROM `PlayerInfo`");

            _dataTable = _sqlDb.ExecuteQuery(query);

            // Returns the loginId of the first row only, ignoring any further rows. With an empty
            // PlayerInfo table Rows[0] throws, so a row must already have been stored, for example
            // by SetPlayerInfo.
            return _dataTable.Rows[0][_dataTable.Columns[0]].ToString();
        }

        // set pull
        public void SetDataPool(DataPool data)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // The type is stored as data.Type.ToString(), the member's name, which GetTableValue
            // parses back with Enum.Parse; name and path are escaped and weight is written
            // unquoted as a number. Columns 1 to 4 are read back in this same order after the id.
            string query = string.Format("INSERT INTO DataPool (name, type, path, weight) VALUES ('{0}','{1}','{2}',{3})", Escape(data.Name), data.Type.ToString(), Escape(data.Path), data.Weight);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        public void SetRankingPool(RankingsPool data)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // TeamId goes into the country column and Ranking into ranking, both inside quotes;
            // GetTableValue reads them back as integers from columns 1 and 2.
            string query = string.Format("INSERT INTO RankingsPool (country, ranking) VALUES ('{0}','{1}')", data.TeamId, data.Ranking);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        // set info
        // Taken: DataPool folder version ,  sql database structure version
        // update server (data and sql) version
        public void SetDataInfo(DataInfo data)
        {
            // DataInfo is kept to a single row, and this read decides whether that row has to be
            // created or updated.
            List<DataInfo> dataInfoList = GetTableValue<DataInfo>();

            _sqlDb = new SqliteDatabase(_dataBaseName);

            string query = string.Empty;

            // -1 means the table was empty and the placeholder came back, so the first call
            // inserts; any later call updates the existing first row, so repeated calls do not add
            // a second row.
            if (dataInfoList[0].Id == -1)
            {
                query = string.Format("INSERT INTO DataInfo (baseVersion, dataVersion) VALUES ('{0}','{1}')", Escape(data.BaseVersion), Escape(data.DataVersion));
            }
            else
            {
                // Argument {0} is the id of the stored row, not data.Id, so the DataInfo passed in
                // does not need to carry a valid id.
                query = string.Format("UPDATE DataInfo SET baseVersion = '{1}', dataVersion = '{2}' WHERE id = '{0}'", dataInfoList[0].Id, Escape(data.BaseVersion), Escape(data.DataVersion));
            }

            _dataTable = _sqlDb.ExecuteQuery(query);
            
        }


        // set dictionary
        public void SetDictionary(CountrysList[] countrysList, ContinentsList[] continentsList, Continents[] continents, TeamsRankings[] teamsRankings, Languages[] languages, LocalizationKey[] localizationKey, Tournaments[] tournaments, TournamentsList[] tournamentsList)
        {
            //Destroy old data
            DestroyOldData<CountrysList>(TableName.CountrysList);
            // These calls delete every row of each of the eight tables, one DELETE per row, before
            // any insert below runs. The generic type and the TableName member must name the same
            // table, since DestroyOldData reads by one and deletes by the other.
            DestroyOldData<ContinentsList>(TableName.ContinentsList);
            DestroyOldData<Continents>(TableName.Continents);
            DestroyOldData<TeamsRankings>(TableName.TeamsRankings);
            DestroyOldData<Languages>(TableName.Languages);
            DestroyOldData<LocalizationKey>(TableName.LocalizationKey);
            DestroyOldData<Tournaments>(TableName.Tournaments);
            DestroyOldData<TournamentsList>(TableName.TournamentsList);
            


            //set new data
            for (int i = 0; i < countrysList.Length; i++)
            {
                // Every insert builds a new SqliteDatabase and runs as its own statement. A null
                // array argument throws at .Length; null elements are skipped only in languages
                // and localizationKey, and a null element in the other arrays throws when its
                // fields are read.
                _sqlDb = new SqliteDatabase(_dataBaseName);

                string query = string.Format("INSERT INTO CountrysList (name, description, countryId) VALUES ('{0}', '{1}', '{2}')", Escape(countrysList[i].name), Escape(countrysList[i].description), countrysList[i].countryId);
                
                _dataTable = _sqlDb.ExecuteQuery(query);
            }

            for (int i = 0; i < continentsList.Length; i++)
            {
                _sqlDb = new SqliteDatabase(_dataBaseName);

                string query = string.Format("INSERT INTO ContinentsList (name, description, continentsId) VALUES ('{0}', '{1}', '{2}')", Escape(continentsList[i].name), Escape(continentsList[i].description), continentsList[i].continentsId);

                _dataTable = _sqlDb.ExecuteQuery(query);
            }

            for (int i = 0; i < continents.Length; i++)
            {
                _sqlDb = new SqliteDatabase(_dataBaseName);

                string query = string.Format("INSERT INTO Continents (countryId, continentId) VALUES ('{0}', '{1}')", continents[i].CountryId, continents[i].ContinentId);

                _dataTable = _sqlDb.ExecuteQuery(query);
            }

            for (int i = 0; i < teamsRankings.Length; i++)
            {
                _sqlDb = new SqliteDatabase(_dataBaseName);

                // Values go in the order name, ranking, teamId, shortName, difficulty, which
                // GetTableValue reads back as columns 1 to 5 after the id.
                string query = string.Format("INSERT INTO TeamsRankings (name, ranking, teamId, shortName, difficulty) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}')", Escape(teamsRankings[i].Name), teamsRankings[i].Ranking, teamsRankings[i].TeamId, Escape(teamsRankings[i].ShortName), teamsRankings[i].Difficulty);

                _dataTable = _sqlDb.ExecuteQuery(query);
            }

            for (int i = 0; i < languages.Length; i++)
            {
                // Null entries are skipped, so the array may be longer than the number of
                // languages actually stored.
                if (languages[i] != null)
                {
                    _sqlDb = new SqliteDatabase(_dataBaseName);

                    string query = string.Format("INSERT INTO Languages (name, languagesId) VALUES ('{0}', '{1}')", Escape(languages[i].Name), languages[i].LanguagesId);

                    _dataTable = _sqlDb.ExecuteQuery(query);
                }
            }

            for (int i = 0; i < localizationKey.Length; i++)
            {
                // Same null skip as for languages: only non-null keys are written.
                if (localizationKey[i] != null)
                {
                    _sqlDb = new SqliteDatabase(_dataBaseName);

                    string query = string.Format("INSERT INTO LocalizationKey (key, keyId) VALUES ('{0}', '{1}')", Escape(localizationKey[i].Key), localizationKey[i].KeyId);

                    _dataTable = _sqlDb.ExecuteQuery(query);
                }
            }

            for (int i = 0; i < tournaments.Length; i++)
            {
                _sqlDb = new SqliteDatabase(_dataBaseName);

                string query = string.Format("INSERT INTO Tournaments (tournamentId, name) VALUES ('{0}','{1}')", tournaments[i].TournamentId, Escape(tournaments[i].Name));

                _dataTable = _sqlDb.ExecuteQuery(query);
            }

            for (int i = 0; i < tournamentsList.Length; i++)
            {
                _sqlDb = new SqliteDatabase(_dataBaseName);

                string query = string.Format("INSERT INTO TournamentsList (tournamentId, teamId) VALUES ('{0}','{1}')", tournamentsList[i].TournamentId, tournamentsList[i].TeamId);

                _dataTable = _sqlDb.ExecuteQuery(query);
            }
        }

        // set player statistic
        // never replace bd id - do not allow id collisions.
        // A maximum of 10 entries in the history of battles. Adding a new one deletes the previous first result.
        public void SetPlayerStatistic(PlayerStatistic data)
        {
            // The stored history is read first and its count decides how much to trim before the
            // new result is added, so the table ends with at most 10 rows. An empty table returns
            // the one placeholder, giving a count of 1, which takes the plain insert path.
            List<PlayerStatistic> statisticList = GetTableValue<PlayerStatistic>();

            // More than 10 rows: keep the last 9 in memory, clear the table and write those 9
            // back, then the insert below makes 10. E.g. 13 rows give removeCount 13 - 9 = 4, so
            // rows 5 to 13 survive.
            if (statisticList.Count > 10)
            {
                int removeCount = statisticList.Count - 9;
                for (int i = 0; i < removeCount; i++)
                {
                    // RemoveAt(0) drops from the front, so the first rows returned by the SELECT
                    // are the ones discarded.
                    statisticList.RemoveAt(0);
                }

                // Deletes every stored row, including the 9 still held in memory, which the loop
                // below inserts again without their old ids, so the table assigns their ids anew.
                DestroyOldData<PlayerStatistic>(TableName.PlayerStatistic);

                for (int i = 0; i < statisticList.Count; i++)
                {
                    _sqlDb = new SqliteDatabase(_dataBaseName);

                    // Re-inserted rows use the same column list and value order as the new-result
                    // insert below.
                    string query = string.Format("INSERT INTO PlayerStatistic (selfCountryId, enemyCountryId, selfRanking, enemyRanking) VALUES ('{0}','{1}','{2}','{3}')", statisticList[i].SelfTeamId, statisticList[i].EnemyTeamId, statisticList[i].SelfGoals, statisticList[i].EnemyGoals);

                    _dataTable = _sqlDb.ExecuteQuery(query);
                }
            }
            else if (statisticList.Count == 10)
            {
                // Exactly 10 rows: only the first row returned is deleted, making room so the
                // insert below brings the count back to 10. Fewer than 10 skips trimming
                // altogether.
                DeleteRecord(TableName.PlayerStatistic, statisticList[0].Id);
            }

            _sqlDb = new SqliteDatabase(_dataBaseName);

            string newResultQuery = string.Format("INSERT INTO PlayerStatistic (selfCountryId, enemyCountryId, selfRanking, enemyRanking) VALUES ('{0}','{1}','{2}','{3}')", data.SelfTeamId, data.EnemyTeamId, data.SelfGoals, data.EnemyGoals);

            _dataTable = _sqlDb.ExecuteQuery(newResultQuery);
        }


        //Set Country Rankings
        public void SetCountryRankings(CountryRankings data)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // The name passes through ToUTF8 before escaping, mirroring the FromUTF8 read in
            // GetTableValue; ranking and position are written inside quotes.
            string query = string.Format("INSERT INTO CountryRankings (name, ranking, position) VALUES ('{0}','{1}','{2}')", Escape(ToUTF8(data.Name)), data.Ranking, data.Position);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        //Set all hash data
        public void SetAllHashData(AllHashData data)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // Art, Sound and Configs are escaped here, and GetTableValue reads them back as
            // columns 1 to 3 after the id.
            string query = string.Format("INSERT INTO AllHashData (art, sound, configs) VALUES ('{0}','{1}','{2}')", Escape(data.Art), Escape(data.Sound), Escape(data.Configs));

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        // set player info
		///<summary> Currently in the database 1 row, id = 1. It's player's info. If the table id = -1, then the new data to the database is entered </summary>
        public void SetPlayerInfo(PlayerInfo data)
        {
            // Read first only to learn whether PlayerInfo already holds a row.
            List<PlayerInfo> playerInfoList = GetTableValue<PlayerInfo>();

            _sqlDb = new SqliteDatabase(_dataBaseName);

            string query = string.Empty;

            // -1 marks the empty-table placeholder, so the first call inserts; later calls update.
            if (playerInfoList[0].Id == -1)
            {
                query = string.Format("INSERT INTO PlayerInfo (loginId, counrtyId, ranking, lastEntrance) VALUES ('{0}','{1}','{2}','{3}')", Escape(data.LoginId), data.CountryId, data.Ranking, Escape(data.LastEntrance));
            }
            else
            {
                // The WHERE uses data.Id, unlike SetDataInfo, which takes the stored row's id, so
                // the caller must pass the id of the existing row; an id that matches no row
                // leaves the table unchanged.
                query = string.Format("UPDATE PlayerInfo SET loginId = '{0}', counrtyId = '{1}', ranking = '{2}', lastEntrance = '{3}' WHERE id = '{4}'", Escape(data.LoginId), data.CountryId, data.Ranking, Escape(data.LastEntrance), data.Id);
            }

            _dataTable = _sqlDb.ExecuteQuery(query);
        }



        /// <summary>
        /// Sets the team ranking.
        /// </summary>
        /// <param name='teamRanking'>
        /// Team ranking.
        /// </param>
        public void UpdateTeamRankings(TeamRanking teamRanking)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // ranking is written unquoted and teamId escaped inside quotes. Every row whose teamId
            // matches is updated, and a teamId with no row changes nothing, since UPDATE never
            // inserts.
            string query = string.Format("UPDATE TeamsRankings SET ranking = {0} WHERE teamId = '{1}'",teamRanking.ranking, Escape(teamRanking.teamId));

            _dataTable = _sqlDb.ExecuteQuery(query);
        }


        // request pull
        public void SetRequestPool(ServerProviderCurrentReques name)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // Stores the enum member's name, which GetTableValue turns back into
            // ServerProviderCurrentReques with Enum.Parse.
            string query = string.Format("INSERT INTO RequestPool (name) VALUES ('{0}')", name.ToString());

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        public void SetWorldRankings(WorldRankings worldRankings)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // The four values are written in the same order GetTableValue reads them back, as
            // columns 1 to 4 after the id.
            string query = string.Format("INSERT INTO WorldRankings (countryId, position, name, ranking) VALUES ('{0}','{1}','{2}','{3}')", worldRankings.CountryId, worldRankings.Position, Escape(worldRankings.Name), worldRankings.Ranking);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        public void SetSeasonEndTime(SeasonEndTime seasonEndTime)
        {
            // SeasonEndTime is kept to one row like DataInfo: an empty table gets an insert and
            // otherwise a row is updated.
            List<SeasonEndTime> seasonEndTimeList = GetTableValue<SeasonEndTime>();

            _sqlDb = new SqliteDatabase(_dataBaseName);

            string query = string.Empty;

            if (seasonEndTimeList[0].Id == -1)
            {
                query = string.Format("INSERT INTO SeasonEndTime (seasonId, days, hours, minutes) VALUES ('{0}','{1}','{2}','{3}')", seasonEndTime.SeasonId, seasonEndTime.Days, seasonEndTime.Hours, seasonEndTime.Minutes);
            }
            else
            {
                // The WHERE uses seasonEndTime.Id, so the caller must supply the stored row's id;
                // {0} is that id and {1} to {4} fill the SET values.
                query = string.Format("UPDATE SeasonEndTime SET seasonId = '{1}', days = '{2}', hours = '{3}', minutes = '{4}' WHERE id = '{0}'",seasonEndTime.Id, seasonEndTime.SeasonId, seasonEndTime.Days, seasonEndTime.Hours, seasonEndTime.Minutes);
            }

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        /// <summary>
        /// Only appends a row; this method removes nothing, so each call adds one more finalist
        /// entry.
        /// </summary>
        public void SetSeasonTeamsFinalists(SeasonTeamsFinalists seasonTeamsFinalists)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            string query = string.Format("INSERT INTO SeasonTeamsFinalists (teamId, position, ranking, seasonId) VALUES ('{0}','{1}','{2}','{3}')", seasonTeamsFinalists.TeamId, seasonTeamsFinalists.Position, seasonTeamsFinalists.Ranking, seasonTeamsFinalists.SeasonId);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        public void SetAllSeasonsInfo(AllSeasonsInfo seasonsInfo)
        {
            _sqlDb = new SqliteDatabase(_dataBaseName);

            // Start and End are stored as escaped text and read back by GetTableValue as plain
            // strings.
            string query = string.Format("INSERT INTO AllSeasonsInfo (seasonId, name, start, end) VALUES ('{0}','{1}','{2}','{3}')", seasonsInfo.SeasonId, Escape(seasonsInfo.Name), Escape(seasonsInfo.Start), Escape(seasonsInfo.End));


            _dataTable = _sqlDb.ExecuteQuery(query);
        }

        public void UpdateLastEntrySeason(int seasonId)
        {
             _sqlDb = new SqliteDatabase(_dataBaseName);

            // Only the row with id 1 is updated and nothing in this class inserts it, so the table
            // must already hold that row or the update changes nothing; seasonId is written
            // unquoted.
            string query = string.Format("UPDATE LastEntrySeason SET seasonId = {0} WHERE id = '1'",seasonId);

            _dataTable = _sqlDb.ExecuteQuery(query);
        }

#endregion public

    }
}
