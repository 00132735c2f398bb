/*
 * Makes a category icon show its category's sprite. A click flags the scene's scroll manager as
 * touching a category icon, but only in the Closet or Shop scene.
 */
using UnityEngine;

public class CategoryScrollListItem : MonoBehaviour 
{
	public GameObject scrollPanelGroup;
	public ItemCategory category;
	
	#region implemented abstract members of MonoBehaviour
	
	void Start ()
	{
		this.gameObject.GetComponent<UISprite>().spriteName = category.iconSpriteName;
		// Looked up by name at Start, which replaces any value set in the inspector.
		this.scrollPanelGroup = GameObject.Find("ScrollPanelGroup");
	}

	public void onClickCategoryIcon()
	{
		if(scrollPanelGroup != null)
		{
			Debug.Log ("Application.loadedLevelName :" + Application.loadedLevelName);
			// In any scene other than Closet or Shop, a click does nothing.
			switch (Application.loadedLevelName)
			{
			case "Closet":
				ClosetScrollListManager cslm = scrollPanelGroup.GetComponent<ClosetScrollListManager>();
				if(cslm != null) {
					cslm.isTouchingCategoryIcon = true;
					Debug.Log("CategoryScrollListItem - onClickCategoryIcon : isTouchingCategoryIcon = true");
				} else {
					Debug.Log("CategoryScrollListItem - onClickCategoryIcon : ClosetScrollListManager is null");
				}
				break;
			case "Shop":
				ShopScrollListManager ssm = scrollPanelGroup.GetComponent<ShopScrollListManager>();
				if(ssm != null) {
					ssm.isTouchingCategoryIcon = true;
					Debug.Log("CategoryScrollListItem - onClickCategoryIcon : isTouchingCategoryIcon = true");
				} else {
					Debug.Log("CategoryScrollListItem - onClickCategoryIcon : ShopScrollListManager is null");
				}
				break;
			}
		}
		else
		{
			Debug.Log("CategoryScrollListItem : scrollPanelGroup is null");
		}
	}
	#endregion
}
