using System.Collections.Generic;

/// <summary>
/// Pairs of subcategories that cannot be worn together, from table ItemConflicts.
/// </summary>
public class ItemConflicts
{
	public static List<int[]> conflicts = new List<int[]>();
	
	public static void Load()
	{
		conflicts = new List<int[]>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM ItemConflicts");
		while (q.Step())
		{
			conflicts.Add(new int[]{q.GetInteger("subcategoryId"), q.GetInteger("conflictId")});
		}
		q.Release();
	}
	
	/// <summary>
	/// Takes off the worn items whose subcategory conflicts with the new item's.
	/// </summary>
	public static void Attack(Item item, Player player)
	{
		foreach (int[] pair in conflicts)
		{
			for (int side = 0; side < 2; side++)
			{
				if (pair[side] == item.subCategoryId)
				{
					player.unwearItem(player.wearingItemOfSubcategory(ItemSubcategories.getSubcategory(pair[1 - side])));
				}
			}
		}
	}
}
