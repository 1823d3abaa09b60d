// Replacement for the Unity SQLite wrapper over Microsoft.Data.Sqlite: the database (open on demand, transactions, statements).
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SQLiteDB
{
	/// <summary>The local database file under persistentDataPath that `new SQLiteDB()` works on.</summary>
	const string DefaultFileName = "local.db";

	internal SqliteConnection connection;
	internal SqliteTransaction transaction;

	public string pathDB { get; private set; }

	/// <summary>Works on the local database; it is opened by the first call that needs it and again after each Close.</summary>
	public SQLiteDB()
	{
		pathDB = Path.Combine(Application.persistentDataPath, DefaultFileName);
	}

	/// <summary>Opens the file, creating it when missing. A new file gets its tables from the SQL script of the
	/// same name in StreamingAssets (e.g. local.sql), as the game's bundled database would hold them.</summary>
	public void Open(string path)
	{
		Close();
		pathDB = path;
		bool isNew = !File.Exists(path);
		connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		connection.Open();
		string seed = Path.Combine(Application.streamingAssetsPath, Path.ChangeExtension(Path.GetFileName(path), ".sql"));
		if (isNew && File.Exists(seed)) ExecuteQueryExec(File.ReadAllText(seed));
	}

	internal void EnsureOpen()
	{
		if (connection == null) Open(pathDB);
	}

	public void Close()
	{
		transaction?.Dispose();
		transaction = null;
		connection?.Dispose();
		connection = null;
	}

	// Plain SQLite build: the file is not encrypted, so Key and Rekey are accepted and change nothing.
	public void Key(string key) { }
	public void Rekey(string key) { }

	public void BeginTransaction()
	{
		EnsureOpen();
		transaction = connection.BeginTransaction();
	}

	public void CommitTransaction()
	{
		transaction?.Commit();
		transaction = null;
	}

	public void RollBackTransaction()
	{
		if (transaction != null && connection != null) transaction.Rollback();
		transaction = null;
	}

	public SQLiteQuery CompileStatement(string sql)
	{
		EnsureOpen();
		return new SQLiteQuery(this, sql);
	}

	/// <summary>Runs one or more statements that return nothing.</summary>
	public void ExecuteQueryExec(string sql)
	{
		EnsureOpen();
		using (var cmd = connection.CreateCommand())
		{
			cmd.Transaction = transaction;
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
		}
	}
}
