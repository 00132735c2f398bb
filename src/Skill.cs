/// <summary>
/// A player's skill values; as text they are joined by ','.
/// </summary>
public class Skill
{
	public int[] skill;
	
	public Skill(int[] pSkill)
	{
		skill = pSkill;
	}
	
	public Skill(string pSkill)
	{
		skill = System.Array.ConvertAll(pSkill.Split(','), int.Parse);
	}
	
	public static string GetSkillAsString(Skill s)
	{
		return string.Join(",", s.skill);
	}
}
