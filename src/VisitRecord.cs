using System;
using System.Collections.Generic;

/// <summary>
/// A visit to another player's game; saved as "gameId,year-month-day-hour-minute-second", records
/// joined by '|'.
/// </summary>
public class VisitRecord
{
	public string gameId;
	public DateTime date;
	
	public VisitRecord(string pGameId, DateTime pDate)
	{
		gameId = pGameId;
		date = pDate;
	}
	
	public static string GetRecordsAsString()
	{
		List<string> records = Globals.visitedGameIds.ConvertAll(r => r.gameId + "," + r.date.ToString("yyyy-M-d-H-m-s"));
		return string.Join("|", records);
	}
}
