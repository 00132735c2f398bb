/// <summary>
/// What a reward carries; its currencies are granted through the player's Gain calls.
/// </summary>
public class Reward
{
	public int exp;
	public int gems;
	public int energy;
	public int coins;
	public int itemId;
	public int boyfriendId;
	public string title;
	public Skill skill;
	
	public Reward(int pExp, int pGems, int pEnergy, int pCoins, int pItemId, int pBoyfriendId, string pTitle, Skill pSkill)
	{
		exp = pExp;
		gems = pGems;
		energy = pEnergy;
		coins = pCoins;
		itemId = pItemId;
		boyfriendId = pBoyfriendId;
		title = pTitle;
		skill = pSkill;
	}
}
