/// <summary>
/// A piece of clothing from the catalogue.
/// </summary>
public class Item
{
	public int itemId;
	public int subCategoryId;
}
