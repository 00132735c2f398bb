/*
 * Load reads table Boyfriends in ascending boyfriendId and turns each row into a Boyfriend. The
 * cost and repeat columns go into three-entry arrays in the order energy, coins, gems.
 */
using System.Collections.Generic;

/// <summary>
/// The boyfriends from table Boyfriends, and the steps of the reward timer in seconds.
/// </summary>
public class Boyfriends
{
	public static List<Boyfriend> boyfriendsList = new List<Boyfriend>();
	/// <summary>
	/// In seconds these are 1, 3, 6, 12 and 24 hours; for example, 10800 / 3600 = 3.
	/// </summary>
	public static int[] checkPoints = new int[]{3600, 10800, 21600, 43200, 86400};
	
	public static void Load()
	{
		// The list is replaced rather than appended to, so a second Load does not duplicate rows.
		boyfriendsList = new List<Boyfriend>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Boyfriends ORDER BY boyfriendId");
		while (q.Step())
		{
			Boyfriend bf = new Boyfriend();
			bf.boyfriendId = q.GetInteger("boyfriendId");
			bf.boyfriendName = q.GetString("boyfriendName");
			bf.flirtExp = q.GetInteger("flirtExp");
			bf.maxFlirtExp = q.GetInteger("maxFlirtExp");
			bf.flirtCost = new int[]{q.GetInteger("energyCost"), q.GetInteger("coinsCost"), q.GetInteger("gemsCost")};
			bf.flirtRepeat = new int[]{q.GetInteger("energyRepeat"), q.GetInteger("coinsRepeat"), q.GetInteger("gemsRepeat")};
			bf.rewardTimer = q.GetInteger("rewardTimer");
			bf.dlcId = q.GetInteger("dlcId");
			boyfriendsList.Add(bf);
		}
		q.Release();
	}
}
