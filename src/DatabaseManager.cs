/*
 * Opens the save database through a single shared instance. When the file is new, it runs the
 * bundled SQL script once; Save steps any statement a single time.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// The save database, persistentDataPath/game.db, made from StreamingAssets/game.sql when new.
/// </summary>
public class DatabaseManager
{
	private static DatabaseManager sharedManager = new DatabaseManager();
	public SQLiteDB db;
	public Cacher cacher = new Cacher();
	
	public static DatabaseManager SharedManager
	{
		get { return sharedManager; }
	}
	
	public bool IsInitialized
	{
		get { return db != null; }
	}
	
	public void Open()
	{
		string path = Path.Combine(Application.persistentDataPath, "game.db");
		// The existence check comes before db.Open, so isNew describes the file as it was found.
		bool isNew = !File.Exists(path);
		db = new SQLiteDB();
		db.Open(path);
		if (isNew)
		{
			Save(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "game.sql")));
		}
	}
	
	public void Save(string sql)
	{
		// The statement is stepped once and then released.
		SQLiteQuery q = new SQLiteQuery(db, sql);
		q.Step();
		q.Release();
	}
}
