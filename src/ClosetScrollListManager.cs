using UnityEngine;

/// <summary>
/// The closet's item list; knows when a touch began on a category icon.
/// </summary>
public class ClosetScrollListManager : MonoBehaviour
{
	public bool isTouchingCategoryIcon;
}
