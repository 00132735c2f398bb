/// <summary>
/// A category of the closet and the shop, shown by its icon.
/// </summary>
public class ItemCategory
{
	public string iconSpriteName;
}
