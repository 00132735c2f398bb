using System.Collections.Generic;

/// <summary>
/// Flags the quests and tutorials set; a flag never set reads 0.
/// </summary>
public class QuestFlags
{
	private static Dictionary<int, QuestFlag> flags = new Dictionary<int, QuestFlag>();
	
	public static QuestFlag GetFlag(int id)
	{
		if (!flags.ContainsKey(id))
		{
			flags[id] = new QuestFlag();
		}
		return flags[id];
	}
	
	public static void SetFlag(int id, int value)
	{
		GetFlag(id).intValue = value;
	}
	
	public static void SetFlag(int id, bool value)
	{
		SetFlag(id, value ? 1 : 0);
	}
}
