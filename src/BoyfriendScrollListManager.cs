/*
 * Fills the scroll list with one BoyfriendListItem per boyfriend. Boyfriends whose rewardTimer is
 * set come first and the rest follow, each group keeping the order of Boyfriends.boyfriendsList.
 * Refresh redraws every created item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class BoyfriendScrollListManager : MonoBehaviour
{
	private float yPos;
	public  List<BoyfriendListItem> bfItems = new List<BoyfriendListItem>();
	
	#region implemented abstract members of MonoBehaviour
	
	private void Start ()
	{
		StartCoroutine(LoadBoyfriends());
	}

	public void Refresh()
	{
		foreach (BoyfriendListItem bli in bfItems)
		{
			bli.SetInfo();
		}
	}

	public IEnumerator LoadBoyfriends ()
	{
		int childs = transform.childCount;
		// Children are removed from the last index to the first, so removing one never shifts the
		// index of a child still to be visited.
		for(int i = childs - 1 ; i >= 0 ; i--) 
		{
			GameObject.Destroy(transform.GetChild( i ).gameObject);
		}
		
		// Springs the panel back to its starting offset before the rows are rebuilt.
		SpringPanel.Begin(transform.gameObject, new Vector3(0, 142, 0), 142);
		
		yPos = 0;
		
		List<Boyfriend> sortedList = new List<Boyfriend>();
		for (int i = 0; i < Boyfriends.boyfriendsList.Count; i++)
		{
			if (Boyfriends.boyfriendsList[i].rewardTimer != -1)
			{
				sortedList.Add(Boyfriends.boyfriendsList[i]);
			}
		}
		
		for (int i = 0; i < Boyfriends.boyfriendsList.Count; i++)
		{
			if (Boyfriends.boyfriendsList[i].rewardTimer == -1)
			{
				sortedList.Add(Boyfriends.boyfriendsList[i]);
			}
		}
		
		for (int i = 0; i < sortedList.Count; i++)
		{
			GameObject bliGO = (GameObject)GameObject.Instantiate(Resources.Load("BoyfriendListItem") as GameObject);
			bliGO.name = "BoyfriendListItem" + i;
			bliGO.transform.parent = transform;
			bliGO.transform.localPosition = new Vector3(0, yPos, 0);
			bliGO.transform.localRotation = Quaternion.identity;
			bliGO.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// Rows are 133 units apart going down: 0, -133, -266 and so on.
			yPos -= 133;
			
			BoyfriendListItem bli = bliGO.GetComponent<BoyfriendListItem>();
			bli.boyfriend = sortedList[i];
			// Gives 1, 0, 1, … for rows 0, 1, 2, so row backgrounds alternate.
			bli.SetBgType((i+1)%2);
			bli.bsm = this;

			bfItems.Add(bli);
		}

		yield return null;
	}
	#endregion
}
