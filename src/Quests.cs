/*
 * Reads table Quests in ascending activityId. RefreshQuestList keeps the result as currentQuests.
 */
using System.Collections.Generic;

/// <summary>
/// The player's current quests, out of table Quests.
/// </summary>
public class Quests
{
	public static List<Quest> currentQuests = new List<Quest>();
	
	public static Quest GetQuest(int id)
	{
		// This reads the table again on each call rather than using currentQuests. It returns null
		// when no quest has the id.
		return ReadQuests().Find(q => q.activityId == id);
	}
	
	public static void RefreshQuestList()
	{
		currentQuests = ReadQuests();
	}
	
	private static List<Quest> ReadQuests()
	{
		List<Quest> quests = new List<Quest>();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT * FROM Quests ORDER BY activityId");
		while (q.Step())
		{
			Quest quest = new Quest();
			quest.activityId = q.GetInteger("activityId");
			quests.Add(quest);
		}
		q.Release();
		return quests;
	}
}
