/// <summary>
/// A boyfriend and the state of his date; costs and repeats are in the order energy, coins, gems.
/// </summary>
public class Boyfriend
{
	public int boyfriendId;
	public string boyfriendName;
	public int flirtExp;
	public int maxFlirtExp;
	public int[] flirtCost = new int[3];
	public int[] flirtRepeat = new int[3];
	public int rewardTimer = -1;
	public int dlcId;
}
