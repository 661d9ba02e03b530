/*
 * Stand-in for the DataRow of the SQLite wrapper for Unity: one result row, value by column name.
 * Reading a column the row does not have gives null.
 */
using System.Collections.Generic;

public class DataRow : Dictionary<string, object>
{
    public new object this[string column]
    {
        get
        {
            object value;
            return TryGetValue(column, out value) ? value : null;
        }
        set
        {
            base[column] = value;
        }
    }
}
