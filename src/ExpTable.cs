using System.Collections.Generic;

/// <summary>
/// The exp needed for each level, from table ExpTable; the index is the level.
/// </summary>
public class ExpTable
{
	public static List<int> expTable = new List<int>();
	
	public static void Load()
	{
		expTable = new List<int>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM ExpTable ORDER BY level");
		while (q.Step())
		{
			expTable.Add(q.GetInteger("exp"));
		}
		q.Release();
	}
}
