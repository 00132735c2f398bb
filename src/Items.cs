/*
 * Load fills the catalogue from table Items. The two conversions map item lists to and from
 * comma-joined id text.
 */
using System.Collections.Generic;

/// <summary>
/// The item catalogue from table Items; item lists are saved as their ids joined by ','.
/// </summary>
public class Items
{
	public static List<Item> itemList = new List<Item>();
	
	public static void Load()
	{
		itemList = new List<Item>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Items");
		while (q.Step())
		{
			Item item = new Item();
			item.itemId = q.GetInteger("itemId");
			item.subCategoryId = q.GetInteger("subcategoryId");
			itemList.Add(item);
		}
		q.Release();
	}
	
	public static List<Item> stringToItemList(string ids)
	{
		List<Item> items = new List<Item>();
		// Empty entries are skipped, so "3,,7" yields items 3 and 7. An id that is not in the
		// catalogue adds a null entry.
		foreach (string id in ids.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries))
		{
			items.Add(itemList.Find(i => i.itemId == int.Parse(id)));
		}
		return items;
	}
	
	public static string itemListToString(List<Item> items)
	{
		// For example, items 3 and 7 give "3,7", and an empty list gives an empty string.
		return string.Join(",", items.ConvertAll(i => i.itemId));
	}
}
