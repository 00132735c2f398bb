using UnityEngine;

/// <summary>
/// The shop's item list; knows when a touch began on a category icon.
/// </summary>
public class ShopScrollListManager : MonoBehaviour
{
	public bool isTouchingCategoryIcon;
}
