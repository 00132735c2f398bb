/*
 * Load replaces the subcategory list with the rows of table ItemSubcategories, and getSubcategory
 * looks one up by id.
 */
using System.Collections.Generic;

/// <summary>
/// The subcategories from table ItemSubcategories.
/// </summary>
public class ItemSubcategories
{
	public static List<ItemSubcategory> subcategoryList = new List<ItemSubcategory>();
	
	public static void Load()
	{
		subcategoryList = new List<ItemSubcategory>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM ItemSubcategories");
		while (q.Step())
		{
			ItemSubcategory s = new ItemSubcategory();
			s.subcategoryid = q.GetInteger("subcategoryId");
			subcategoryList.Add(s);
		}
		q.Release();
	}
	
	public static ItemSubcategory getSubcategory(int id)
	{
		// List.Find returns null when no subcategory has the id.
		return subcategoryList.Find(s => s.subcategoryid == id);
	}
}
