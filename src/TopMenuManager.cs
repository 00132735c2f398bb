using UnityEngine;

/// <summary>
/// The counters at the top of the screen; a gain shows the new value and the change.
/// </summary>
public class TopMenuManager : MonoBehaviour
{
	public UILabel expLabel;
	public UILabel energyLabel;
	public UILabel coinsLabel;
	public UILabel gemsLabel;
	
	public void GainExpAnimation(int increment)
	{
		Show(expLabel, Globals.mainPlayer.Exp, increment);
	}
	
	public void GainEnergyAnimation(int increment)
	{
		Show(energyLabel, Globals.mainPlayer.Energy, increment);
	}
	
	public void GainCoinsAnimation(int increment)
	{
		Show(coinsLabel, Globals.mainPlayer.Coins, increment);
	}
	
	public void GainGemsAnimation(int increment)
	{
		Show(gemsLabel, Globals.mainPlayer.Gems, increment);
	}
	
	private void Show(UILabel label, int value, int increment)
	{
		label.text = value + " (" + increment.ToString("+0;-0") + ")";
	}
}
