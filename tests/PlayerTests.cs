using Xunit;

/// <summary>
/// The player's data against the shipped database.
/// </summary>
public class PlayerTests
{
	[Fact]
	public void LoadsPlayerOneFromTheShippedDatabase()
	{
		Game.Start();
		Player p = new Player();
		p.PlayerId = 1;
		p.Load();
		Assert.Equal("Andy", p.Name);
		Assert.Equal(500, p.Coins);
		Assert.Equal(new int[]{101, 201, 401}, p.wearingItems.ConvertAll(i => i.itemId).ToArray());
		Assert.Equal(2, Quests.currentQuests.Count);
		Assert.True(Globals.settings_bgm);
	}
}
