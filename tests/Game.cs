using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the console host does, on a new save folder, after ending the last test's run.
/// </summary>
public static class Game
{
	public static void Start()
	{
		if (DatabaseManager.SharedManager.IsInitialized)
		{
			DatabaseManager.SharedManager.db.Close();
			DatabaseManager.SharedManager.db = null;
		}
		if (Globals.globalCharacter != null)
		{
			UnityEngine.Object.Destroy(Globals.globalCharacter);
		}
		QuestFlags.SetFlag(-104, 0);
		MunerisManager.SharedManager.movieVideoOffers = true;
		Globals.isCracked = false;
		ConsoleHost.Start(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid()));
	}

	public static string Run(params string[] commands)
	{
		string output = string.Empty;
		foreach (string command in commands)
		{
			output += ConsoleHost.Execute(command);
		}
		return output;
	}
}
