/*
 * Stand-in for the DataTable of the SQLite wrapper for Unity: the column names of a query result
 * and its rows, in order.
 */
using System.Collections.Generic;

public class DataTable
{
    private readonly List<string> _columns = new List<string>();
    private readonly List<DataRow> _rows = new List<DataRow>();

    public List<string> Columns
    {
        get { return _columns; }
    }

    public List<DataRow> Rows
    {
        get { return _rows; }
    }
}
