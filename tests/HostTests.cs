/*
 * Checks that Game.Start writes game.db to the save folder and creates the global character, and
 * that a visit and load print the Boyfriend scene's expected widget lines.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the console host.
/// </summary>
public class HostTests
{
	[Fact]
	public void StartMakesTheSaveAndTheDatingSceneShows()
	{
		Game.Start();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "game.db")));
		Assert.NotNull(GameObject.Find("GlobalCharacter"));
		string screen = Game.Run("visit 1 2", "load Boyfriend", "wait 2", "screen");
		foreach (string line in new string[]{"NameTag: \"Ryan\"", "FlirtPercentage: \"0%\"", "EnergyCost: \"2\"", "CoinsCost: \"100\"", "GemsCost: \"5\"", "FlirtHeart: sprite loveBar_heart_01", "Background: texture boyfriendLocation2", "GlowButton: sprite ", "Camera: projection"})
		{
			Assert.Contains(line, screen);
		}
	}
}
