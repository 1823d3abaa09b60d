// Replacement for the Unity SQLite wrapper: the rows a query returns, each a map from column name to value.
using System.Collections.Generic;

public class DataTable
{
	public List<string> Columns { get; } = new List<string>();
	public List<DataRow> Rows { get; } = new List<DataRow>();
}

public class DataRow : Dictionary<string, object>
{
}
