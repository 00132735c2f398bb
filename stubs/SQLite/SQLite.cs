// Stand-in for the SQLite plug-in's classes, handing on to Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

/// <summary>
/// An open database file.
/// </summary>
public class SQLiteDB
{
	internal SqliteConnection connection;

	public void Open(string path)
	{
		connection = new SqliteConnection("Data Source=" + path);
		connection.Open();
	}

	public void Close()
	{
		connection.Dispose();
	}
}

/// <summary>
/// One statement and its rows, read by column name; an unknown column throws.
/// </summary>
public class SQLiteQuery
{
	private SqliteCommand command;
	private SqliteDataReader reader;

	public SQLiteQuery(SQLiteDB db, string sql)
	{
		command = db.connection.CreateCommand();
		command.CommandText = sql;
	}

	public bool Step()
	{
		reader = reader ?? command.ExecuteReader();
		return reader.Read();
	}

	public string GetString(string column)
	{
		return reader.IsDBNull(reader.GetOrdinal(column)) ? null : reader.GetString(reader.GetOrdinal(column));
	}

	public int GetInteger(string column)
	{
		return reader.GetInt32(reader.GetOrdinal(column));
	}

	public void Release()
	{
		reader?.Dispose();
		command.Dispose();
	}
}
