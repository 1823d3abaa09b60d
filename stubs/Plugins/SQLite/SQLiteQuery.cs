// Replacement for the Unity SQLite wrapper over Microsoft.Data.Sqlite: a compiled statement with positional bindings.
using System.Collections.Generic;
using System.Text;
using Microsoft.Data.Sqlite;

public class SQLiteQuery
{
	readonly SQLiteDB db;
	readonly SqliteCommand command;
	readonly SortedDictionary<int, object> bindings = new SortedDictionary<int, object>();

	internal SQLiteQuery(SQLiteDB db, string sql)
	{
		this.db = db;
		command = db.connection.CreateCommand();
		command.CommandText = NumberPlaceholders(sql);
	}

	/// <summary>Binds the value of the index-th '?' (from 1).</summary>
	public void BindAt(int index, object value) => bindings[index] = value;

	/// <summary>Runs the statement and reads all its rows: INTEGER as int (long past int's range), REAL as double, TEXT as string, NULL as null.</summary>
	public DataTable ExecuteQuery()
	{
		Prepare();
		var table = new DataTable();
		using (var reader = command.ExecuteReader())
		{
			for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i));
			while (reader.Read())
			{
				var row = new DataRow();
				for (int i = 0; i < reader.FieldCount; i++)
				{
					object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
					if (v is long l && l >= int.MinValue && l <= int.MaxValue) v = (int)l;
					row[table.Columns[i]] = v;
				}
				table.Rows.Add(row);
			}
		}
		return table;
	}

	public int ExecuteNonQuery()
	{
		Prepare();
		return command.ExecuteNonQuery();
	}

	/// <summary>Makes the statement ready to run again; like sqlite3_reset, the bindings stay.</summary>
	public void Reset() { }

	public void Release() => command.Dispose();

	void Prepare()
	{
		command.Connection = db.connection;
		command.Transaction = db.transaction;
		command.Parameters.Clear();
		foreach (var b in bindings)
			command.Parameters.Add(new SqliteParameter { ParameterName = "?" + b.Key, Value = b.Value ?? System.DBNull.Value });
	}

	// "?" becomes "?1", "?2"... (outside quotes), so the provider can bind by position as SQLite numbers them.
	static string NumberPlaceholders(string sql)
	{
		var sb = new StringBuilder();
		int n = 0;
		char quote = '\0';
		for (int i = 0; i < sql.Length; i++)
		{
			char c = sql[i];
			if (quote != '\0') { if (c == quote) quote = '\0'; }
			else if (c == '\'' || c == '"' || c == '`') quote = c;
			else if (c == '[') quote = ']';
			else if (c == '?' && (i + 1 >= sql.Length || !char.IsDigit(sql[i + 1]))) { sb.Append('?').Append(++n); continue; }
			sb.Append(c);
		}
		return sb.ToString();
	}
}
