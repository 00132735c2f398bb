/// <summary>
/// A kind of clothing; a player wears at most one item of each.
/// </summary>
public class ItemSubcategory
{
	public int subcategoryid;
}
