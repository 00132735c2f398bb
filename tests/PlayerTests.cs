/*
 * Tests player 1 as Load reads it from the database: saves that reload unchanged, experience
 * levels, gain limits, refusal of values set outside the gain methods, and wearing rules. Each
 * test calls Game.Start first, then works on Globals.mainPlayer or on a freshly reloaded Player.
 * Load also refills static lists such as Quests.currentQuests and Globals.visitedGameIds, so tests
 * empty them before reloading to see what comes back.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The player's data against the shipped database, as the game loads it.
/// </summary>
public class PlayerTests
{
	/// <summary>
	/// Loads a new Player with id 1; the last save check calls it only for its effect on the static
	/// quest list.
	/// </summary>
	private static Player Reload()
	{
		Player p = new Player();
		p.PlayerId = 1;
		p.Load();
		return p;
	}

	private static Item Item(int id)
	{
		// Parses the id as a one-item list string and takes its first item.
		return Items.stringToItemList(id + string.Empty)[0];
	}

	[Fact]
	public void LoadsPlayerOneFromTheShippedDatabase()
	{
		Game.Start();
		Player p = Reload();
		Assert.Equal("Andy", p.Name);
		Assert.Equal(500, p.Coins);
		Assert.Equal(new int[]{101, 201, 401}, p.wearingItems.ConvertAll(i => i.itemId).ToArray());
		Assert.Equal(2, Quests.currentQuests.Count);
		Assert.True(Globals.settings_bgm);
	}

	[Fact]
	public void SaveWritesWhatLoadReads()
	{
		Game.Start();
		Player p = Globals.mainPlayer;
		p.Name = "O'Neil";
		p.DailyBonusStamp = new DateTime(2026, 2, 3, 4, 5, 6);
		p.twitterElement.loginName = "andy";
		p.facebookElement.appearName = "Andy F";
		p.owningItems.Add(Item(102));
		Globals.visitedGameIds.Add(new VisitRecord("g7", new DateTime(2026, 3, 4, 5, 6, 7)));
		Quests.currentQuests.RemoveAt(0);
		p.Save();
		// The video stamp changes after Save, yet the reloaded stamp must match it; the two are
		// compared as strings.
		p.UpdateDailyVideoTimeStamp();
		Globals.visitedGameIds = new List<VisitRecord>();
		Quests.currentQuests = new List<Quest>();
		Player loaded = Reload();
		Assert.Equal("O'Neil", loaded.Name);
		Assert.Equal(p.DailyBonusStamp, loaded.DailyBonusStamp);
		Assert.Equal(p.DailyVideoStamp.ToString(), loaded.DailyVideoStamp.ToString());
		Assert.Equal("andy", loaded.twitterElement.loginName);
		Assert.Equal("Andy F", loaded.facebookElement.appearName);
		Assert.Equal(6, loaded.owningItems.Count);
		Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), Assert.Single(Globals.visitedGameIds).date);
		Assert.Equal(2, Assert.Single(Quests.currentQuests).activityId);
		// Saving an empty quest list and reloading gives four quests, not none.
		Quests.currentQuests.Clear();
		p.Save();
		Reload();
		Assert.Equal(4, Quests.currentQuests.Count);
	}

	[Fact]
	public void LevelUpOpensOnePopupGrantedOnCloseAndTopLevelDropsExp()
	{
		Game.Start();
		Player p = Globals.mainPlayer;
		// Shows the thresholds: 99 exp is level 1, 100 is level 2, negatives clamp to 1, and 5000
		// is the top level 5.
		Assert.Equal(new int[]{1, 1, 2, 4, 5}, new int[]{p.getLevelByExp(-5), p.getLevelByExp(99), p.getLevelByExp(100), p.getLevelByExp(999), p.getLevelByExp(5000)});
		string log = Game.Capture(() => p.GainExp(60));
		Assert.Contains("Level=2", log);
		Assert.Contains("Popup: \"Level up! Level 2", Game.Run("screen"));
		Game.Run("close");
		// The level reward is granted on close, not when the level is gained.
		Assert.Equal(new int[]{110, 21, 510}, new int[]{p.Exp, p.Gems, p.Coins});
		p.GainExp(1000);
		// At the top level this gain is dropped: 110 + 1000 stays 1110.
		p.GainExp(10);
		Assert.Equal(1110, p.Exp);
		Assert.Equal(5, p.Level);
	}

	[Fact]
	public void GainsClampSpendAndShowOnTheTopMenu()
	{
		Game.Start();
		Game.Run("load Boyfriend");
		Player p = Globals.mainPlayer;
		p.EnergyTimer = 12;
		// Spending energy here also resets the timer from 12 to 300.
		p.GainEnergy(-4);
		Assert.Equal(new int[]{6, 300}, new int[]{p.Energy, p.EnergyTimer});
		p.GainEnergy(20);
		p.GainEnergy(-30);
		p.GainCoins(-600);
		p.GainGems(5);
		// Energy clamps at 0, but coins may go negative: 500 - 600 = -100.
		Assert.Equal(new int[]{0, -100, 25}, new int[]{p.Energy, p.Coins, p.Gems});
		string screen = Game.Run("screen");
		// The top menu shows the value and, in brackets, its last change.
		Assert.Contains("Energy: \"0 (-30)\"", screen);
		Assert.Contains("Coins: \"-100 (-600)\"", screen);
	}

	[Fact]
	public void ValueChangedBehindTheCacherIsRefused()
	{
		Game.Start();
		Player p = Globals.mainPlayer;
		// Direct assignment skips the gain methods, so the next gain is refused and the game is
		// flagged as cracked.
		p.Coins = 9999;
		p.GainCoins(10);
		p.Gems = 99;
		p.GainGems(1);
		Assert.Equal(new int[]{9999, 99}, new int[]{p.Coins, p.Gems});
		Assert.True(Globals.isCracked);
	}

	[Fact]
	public void WearingReplacesTheSubcategoryAndUnwearsConflicts()
	{
		Game.Start();
		Player p = Globals.mainPlayer;
		p.wearItem(Item(102));
		// Wearing 102 replaces 101 in its subcategory, and 301 unwears the conflicting 201.
		p.wearItem(Item(301));
		Assert.Equal(new int[]{401, 102, 301}, p.wearingItems.ConvertAll(i => i.itemId).ToArray());
		Assert.Null(p.wearingItemOfSubcategory(ItemSubcategories.getSubcategory(2)));
		p.unwearItem(Item(102));
		Assert.False(p.isWearingItem(Item(102)));
		p.setSkill(new int[]{3, 4});
		// The skill string pads to five slots with zeros.
		Assert.Equal("3,4,0,0,0", Skill.GetSkillAsString(p.getSkill()));
	}
}
