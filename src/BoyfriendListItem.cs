using UnityEngine;

/// <summary>
/// A row of the boyfriend list: background, name and reward timer.
/// </summary>
public class BoyfriendListItem : MonoBehaviour
{
	public Boyfriend boyfriend;
	public BoyfriendScrollListManager bsm;
	public UISprite background;
	public UILabel nameLabel;
	public UILabel timerLabel;
	
	void Start()
	{
		SetInfo();
	}
	
	public void SetBgType(int type)
	{
		background.spriteName = "bfList_bg_" + type;
	}
	
	public void SetInfo()
	{
		nameLabel.text = boyfriend.boyfriendName;
		timerLabel.text = boyfriend.rewardTimer == -1 ? string.Empty : boyfriend.rewardTimer + "s";
	}
}
