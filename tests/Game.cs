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

	/// <summary>
	/// Runs the host's commands; returns what they print and what the game logs meanwhile.
	/// </summary>
	public static string Run(params string[] commands)
	{
		return Capture(() => Array.ForEach(commands, c => Console.Write(ConsoleHost.Execute(c))));
	}

	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString();
	}
}
