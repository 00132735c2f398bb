/*
 * Holds one player's profile, currencies, energy, owned and worn items, skills and social links,
 * and stores them in a local SQLite database. Load fills the object from the Players, PlayerMeta,
 * PlayersToItems and PlayersToSocials rows for playerId. Save writes the same tables back with
 * UPDATE statements, so those rows must already exist for a save to change anything. Many
 * PlayerMeta keys carry shared Globals settings rather than fields of this object. The Gain
 * methods and the Level property act on Globals.mainPlayer. Before each change they check the
 * current value with the database manager's cacher, and a failed check calls BanAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Player
{
	private string	playerName;
	private int		exp;
	private int		energy;
	private int		maxEnergy;
	/// <summary>
	/// Counter for energy regeneration. GainEnergy resets it to energyInterval when energy is
	/// already at maxEnergy, and both values are kept in PlayerMeta by Save and Load.
	/// </summary>
	private int		energyTimer;
	private int		energyInterval;
	private int		coins;
	private int		gems;
	private string	gameId;
	private string	profilePicURL;
	private int		currentBoyfriendId;
	private int		streetPosition;
	/// <summary>
	/// Saved as "x|y" with each coordinate cast to int, so any fractional part is lost when the
	/// value is saved and loaded again.
	/// </summary>
	private Vector2	minimapPosition;
	
	/// <summary>
	/// Kept and written back as a plain string; nothing in this class parses it.
	/// </summary>
	private string		lastSyncDate;
	private bool		initializedPlayer;
	private int			numOfSessions;
	
	private int 		clothMatchTotalScore;
	private int 		clothMatchHighScore;
	private int 		rougeAlpha 		= 127;
	private int 		eyeShadowAlpha 	= 127;
	private int 		playerDLCVersion;
	/// <summary>
	/// Saved as year, month, day, hour, minute and second joined by hyphens with no zero padding.
	/// Load splits on '-' and parses six integers, so both sides must keep this layout. Sub-second
	/// precision is dropped.
	/// </summary>
	private DateTime	dailyBonusStamp;
	private DateTime	dailyVideoStamp;
	private int 		dailyBonusDay;

	private bool		scrolledQuest;
	
	/// <summary>
	/// Load and Save find rows by this id, so it must hold a stored player's id before either is
	/// called.
	/// </summary>
	public int playerId = -1;
	public List<Item> owningItems = new List<Item>();
	public List<Item> wearingItems = new List<Item>();
	/// <summary>
	/// setSkill(Skill) replaces this reference, while setSkill(int[]) edits the object it points to
	/// in place.
	/// </summary>
	private Skill skillTable = new Skill(new int[]{1,0,0,0,0});
	private int titleSkill;
	
	/// <summary>
	/// Each element matches one PlayersToSocials row by socialType. Only the third element also
	/// carries loginName and loginPassword.
	/// </summary>
	public SocialElement		facebookElement = new SocialElement(SocialElement.TYPE.FACEBOOK);
	public SocialElement		googlePlusElement = new SocialElement(SocialElement.TYPE.GOOGLEPLUS);
	public SocialElement		twitterElement = new SocialElement(SocialElement.TYPE.TWITTER);
	
	/// <summary>
	/// Set when the object is built and refreshed on every Save. Load overwrites it with the stored
	/// "timeStamp" meta value.
	/// </summary>
	public DateTime		timeStamp = DateTime.UtcNow;
	
	public int			votingRank;
	public int			votingVotes;
	
	
	public Player()
	{
		this.playerId = -1;
		this.gameId = string.Empty;
		this.playerName = "Andy";
		this.profilePicURL = string.Empty;
	}
	
	/// <summary>
	/// Builds a player from values fetched elsewhere. Both item lists are parsed with
	/// Items.stringToItemList, the reverse of the Items.itemListToString form that Save writes.
	/// Energy, currency and meta fields keep their defaults until Load runs.
	/// </summary>
	public Player(int pPlayerId, string pGameId, string pName, int pBfId, string pOwningItems, string pWearingItems, string pProfilePicUrl, Skill pSkill, int pTitleSkill)
	{
		this.playerId = pPlayerId;
		this.gameId = pGameId;
		this.playerName = pName;
		this.currentBoyfriendId = pBfId;
		this.profilePicURL = pProfilePicUrl;
		this.setSkill (pSkill);
		this.titleSkill = pTitleSkill;
		this.owningItems = Items.stringToItemList(pOwningItems);
		this.wearingItems = Items.stringToItemList(pWearingItems);
	}
	
	public int PlayerId
	{
		get
		{
			return playerId;
		}
		set
		{
			playerId = value;
		}
	}
	
	public string Name
	{
		get
		{
			return playerName;
		}
		set
		{
			playerName = value;
		}
	}
	
	/// <summary>
	/// Worked out from experience through getLevelByExp(), which reads Globals.mainPlayer.Exp
	/// rather than this object's exp. Anything assigned to Level is discarded.
	/// </summary>
	public int Level
	{
		get
		{
			return getLevelByExp();
		}
		set
		{
			
		}
	}
	
	public int Exp
	{
		get
		{
			return exp;
		}
		set
		{
			exp = value;
		}
	}
	
	public int Energy
	{
		get
		{
			return energy;
		}
		set
		{
			energy = value;
		}
	}
	
	public int MaxEnergy
	{
		get
		{
			return maxEnergy;
		}
		set
		{
			maxEnergy = value;
		}
	}
	
	public int EnergyTimer
	{
		get
		{
			return energyTimer;
		}
		set
		{
			energyTimer = value;
		}
	}
	
	public int EnergyInterval
	{
		get
		{
			return energyInterval;
		}
		set
		{
			energyInterval = value;
		}
	}
	
	public int Coins
	{
		get
		{
			return coins;
		}
		set
		{
			coins = value;
		}
	}
	
	public int Gems
	{
		get
		{
			return gems;
		}
		set
		{
			gems = value;
		}
	}
	
	public string GameId
	{
		get
		{
			return gameId;
		}
		set
		{
			gameId = value;
		}
	}
	
	public string ProfilePicURL
	{
		get
		{
			return profilePicURL;
		}
		set
		{
			profilePicURL = value;
		}
	}
	
	public int CurrentBoyfriendId
	{
		get
		{
			return currentBoyfriendId;
		}
		set
		{
			currentBoyfriendId = value;
		}
	}
	
	public int StreetPosition
	{
		get
		{
			return streetPosition;
		}
		set
		{
			streetPosition = value;
		}
	}
	
	public Vector2 MinimapPosition
	{
		get
		{
			return minimapPosition;
		}
		set
		{
			minimapPosition = value;
		}
	}
	
	public string LastSyncDate
	{
		get
		{
			return lastSyncDate;
		}
		set
		{
			lastSyncDate = value;
		}
	}
	
	public bool InitializedPlayer
	{
		get
		{
			return initializedPlayer;
		}
		set
		{
			initializedPlayer = value;
		}
	}
	
	public int NumOfSessions
	{
		get
		{
			return numOfSessions;
		}
		set
		{
			numOfSessions = value;
		}
	}
	
	public int ClothMatchTotalScore
	{
		get
		{
			return clothMatchTotalScore;
		}
		set
		{
			clothMatchTotalScore = value;
		}
	}
	
	public int ClothMatchHighScore
	{
		get
		{
			return clothMatchHighScore;
		}
		set
		{
			clothMatchHighScore = value;
		}
	}
	
	public int RougeAlpha
	{
		get
		{
			return rougeAlpha;
		}
		set
		{
			rougeAlpha = value;
		}
	}
	
	public int EyeShadowAlpha
	{
		get
		{
			return eyeShadowAlpha;
		}
		set
		{
			eyeShadowAlpha = value;
		}
	}
	
	public int PlayerDLCVersion
	{
		get
		{
			return playerDLCVersion;
		}
		set
		{
			playerDLCVersion = value;
		}
	}
	
	public DateTime DailyBonusStamp
	{
		get
		{
			return dailyBonusStamp;
		}
		set
		{
			dailyBonusStamp = value;
		}
	}
	
	public DateTime DailyVideoStamp
	{
		get
		{
			return dailyVideoStamp;
		}
		set
		{
			dailyVideoStamp = value;
		}
	}
	
	public int DailyBonusDay
	{
		get
		{
			return dailyBonusDay;
		}
		set
		{
			dailyBonusDay = value;
		}
	}
	
	public bool ScrolledQuest
	{
		get
		{
			return scrolledQuest;
		}
		set
		{
			scrolledQuest = value;
		}
	}
	
	public Skill getSkill()
	{
		return this.skillTable;
	}
	
	/// <summary>
	/// Stores the caller's object itself, so a later setSkill(int[]) also changes the caller's
	/// Skill.
	/// </summary>
	public void setSkill(Skill st)
	{
		this.skillTable = st;
	}
	
	/// <summary>
	/// Copies values into the current skill array one element at a time. A shorter st leaves the
	/// later entries as they were, but st must not be longer than the skill array.
	/// </summary>
	public void setSkill(int[] st)
	{	
		for (int i = 0; i < st.Length; i++)
		{
			skillTable.skill[i] = st[i];	
		}
	}
	
	public int TitleSkill
	{
		get
		{
			return this.titleSkill;
		}
		set 
		{
			this.titleSkill = value;
		}
	}
	
	///////////////////////////
	
	public bool isWearingItem(Item item)
	{
		// Compares itemId, so a different Item instance with the same id counts as worn.
		foreach (Item wearing in this.wearingItems)
		{
			if (wearing.itemId == item.itemId)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public Item wearingItemOfSubcategory(ItemSubcategory subcat)
	{
		// Returns the first worn item whose subCategoryId matches, or null when nothing in that
		// subcategory is worn.
		foreach (Item item in this.wearingItems)
		{
			if (item.subCategoryId == subcat.subcategoryid)
			{
				return item;
			}
		}
		
		return null;
	}
	
	public void wearItem(Item item)
	{
		// Takes off whatever is worn in the new item's subcategory first. As long as items are
		// added only through this method, wearingItems holds at most one item per subcategory.
		unwearItem(wearingItemOfSubcategory(ItemSubcategories.getSubcategory(item.subCategoryId)));
		
		if (item != null)
		{
			wearingItems.Add(item);
			// Runs after the add, so the new item is already in wearingItems when the conflict
			// check sees this player.
			ItemConflicts.Attack(item, this);
		}
	}
	
	public void unwearItem(Item item)
	{
		if (item != null)
		{
			// Rebuilds the list without every entry that shares the item's itemId, so duplicates
			// are dropped as well. wearingItems then points to a new list, and any reference held
			// to the old list keeps the old contents.
			List<Item> newWearingItems = new List<Item>();
			
			foreach (Item wearing in wearingItems) {
				if (wearing.itemId != item.itemId) {
					newWearingItems.Add(wearing);
				}
			}
			
			wearingItems = newWearingItems;
		}
	}
	
	///////////////////////////
	
	private static string SqlText(string value)
	{
		// Doubles each single quote so the value stays inside a quoted SQL literal, for example
		// it's becomes it''s. A null value passes through and joins the query as an empty string.
		return value == null ? null : value.Replace("'", "''");
	}
	
	public void Save()
	{
		// Returns without writing anything while the database manager is not initialized.
		if (!DatabaseManager.SharedManager.IsInitialized)
		{
			return;
		}
		
		// Skills are written with Skill.GetSkillAsString, the string that Load hands back to the
		// Skill(string) constructor.
		DatabaseManager.SharedManager.Save(
			"UPDATE Players SET " +
			"  playerName = '" + SqlText(this.Name) + "'" +
			", exp = " + this.Exp + "" +
			", energy = " + this.Energy + "" +
			", maxEnergy = " + this.MaxEnergy + "" +
			", coins = " + this.Coins + "" +
			", gems = " + this.Gems + "" +
			", profilePicURL = '" + SqlText(this.ProfilePicURL) + "'" +
			", boyfriendId = " + this.CurrentBoyfriendId + "" +
			", skills = '" + Skill.GetSkillAsString(this.skillTable) + "'" +
			", gameId = '" + SqlText(this.GameId) + "'" +
			", titleSkill = " + this.TitleSkill + "" +
			" WHERE playerId = " + this.PlayerId);
		
		// Each PlayerMeta key is an UPDATE of an existing row keyed by playerId and metaKey, so a
		// missing row stays missing and Load keeps that field's default. Whole numbers go into
		// intValue and text into strValue, matching the column Load reads for each key.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + (this.InitializedPlayer ? "1" : "0") + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'initializedPlayer'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + this.NumOfSessions + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'numOfSessions'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + this.EnergyTimer + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'energyTimer'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + this.EnergyInterval + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'energyInterval'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + this.StreetPosition + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'streetPosition'");
		
		// Load splits this value on '|' and parses both halves with int.Parse.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + (int)MinimapPosition.x + "|" + (int)MinimapPosition.y + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'minimapPosition'");
		
		// These values come from Globals rather than from this object. Load puts dlcVersion back
		// into Globals.currentDLCVersion and also copies it to Globals.apparentDLCVersion.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.currentDLCVersion + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'dlcVersion'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.dlcProgress + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'dlcProgress'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.startPlayTime + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'startPlayTime'");
		
		// Booleans are stored with ToString, which gives "True" or "False"; Load reads them back
		// with Boolean.Parse.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.isCracked.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'isCracked'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.isIAP.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'isIAP'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.hasFirstDLC.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'hasFirstDLC'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + this.ScrolledQuest.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'scrolledQuest'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.iapRecord + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'iapRecord'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.bundleVersion + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'bundleVersion'");
		
		// UtcNow is read twice, so the field and the stored stamp can differ by the time between
		// the two reads.
		timeStamp = DateTime.UtcNow;
		DateTime t = DateTime.UtcNow;
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + t.Year + "-" + t.Month + "-" + t.Day + "-" + t.Hour + "-" + t.Minute + "-" + t.Second + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'timeStamp'");
		
		// The string must match what Load parses: records separated by '|', each an id, a comma,
		// then a six-part date joined by hyphens.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + VisitRecord.GetRecordsAsString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'visitedGameIds'");
		
		// These five values are read from Globals.mainPlayer. Saving any other Player instance
		// therefore writes the main player's cloth-match scores, alpha values and player DLC
		// version under this playerId.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.mainPlayer.ClothMatchTotalScore + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'clothMatchTotalScore'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.mainPlayer.ClothMatchHighScore + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'clothMatchHighScore'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.mainPlayer.RougeAlpha + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'rougeAlpha'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.mainPlayer.EyeShadowAlpha + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'eyeShadowAlpha'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = " + Globals.mainPlayer.PlayerDLCVersion + "" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'playerDLCVersion'");
		
		// Joins the activityId of each current quest with commas; quests 4, 7 and 9 give "4,7,9".
		// An empty quest list gives an empty string, and Load then calls Quests.RefreshQuestList
		// instead of rebuilding the list.
		string current = string.Empty;
		foreach (Quest q in Quests.currentQuests)
		{
			if (!current.Equals(string.Empty))
			{
				current += ",";
			}
			
			current += string.Empty + q.activityId;
		}
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + current + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'currentQuestIds'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + this.lastSyncDate + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'lastSyncDate'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + DailyBonusStamp.Year + "-" + DailyBonusStamp.Month + "-" + DailyBonusStamp.Day + "-" + DailyBonusStamp.Hour + "-" + DailyBonusStamp.Minute + "-" + DailyBonusStamp.Second + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'dailyBonusStamp'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + DailyVideoStamp.Year + "-" + DailyVideoStamp.Month + "-" + DailyVideoStamp.Day + "-" + DailyVideoStamp.Hour + "-" + DailyVideoStamp.Minute + "-" + DailyVideoStamp.Second + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'dailyVideoStamp'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  intValue = '" + this.DailyBonusDay + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'dailyBonusDay'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.settings_bgm.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'settings_bgm'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.settings_sfx.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'settings_sfx'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.settings_notification.ToString() + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'settings_notification'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.canShowRatePopup + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'canShowRatePopup'");
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + Globals.langCode + "'" +
			" WHERE playerId = " + playerId +
			" AND metaKey = 'settings_langCode'");
		
		// One PlayersToItems row per player holds both the owned and the worn list, each as the
		// string from Items.itemListToString.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayersToItems SET " +
			"  purchasedItems = '" + Items.itemListToString(this.owningItems) + "' " +
			" ,wearingItems = '" + Items.itemListToString(this.wearingItems) + "' " +
			" WHERE playerId = " + this.PlayerId);
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayersToSocials SET " +
			"  socialId = '" + SqlText(this.facebookElement.socialId) + "' " +
			" ,appearName = '" + SqlText(this.facebookElement.appearName) + "' " +
			" WHERE playerId = " + this.PlayerId +
			" AND socialType = 'FACEBOOK' " );
		
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayersToSocials SET " +
			"  socialId = '" + SqlText(this.googlePlusElement.socialId) + "' " +
			" ,appearName = '" + SqlText(this.googlePlusElement.appearName) + "' " +
			" WHERE playerId = " + this.PlayerId +
			" AND socialType = 'GOOGLEPLUS' " );
		
		// Of the three social rows, only this one also writes loginName and loginPassword.
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayersToSocials SET " +
			"  socialId = '" + SqlText(this.twitterElement.socialId) + "' " +
			" ,appearName = '" + SqlText(this.twitterElement.appearName) + "' " +
			" ,loginName = '" + SqlText(this.twitterElement.loginName) + "' " +
			" ,loginPassword = '" + SqlText(this.twitterElement.loginPassword) + "' " +
			" WHERE playerId = " + this.PlayerId +
			" AND socialType = 'TWITTER' " );
	}
	
	/// <summary>
	/// Writes only the dailyVideoStamp key, in the same hyphen layout Save uses, so Load can parse
	/// it without a full Save having run.
	/// </summary>
	public void UpdateDailyVideoTimeStamp()
	{
		DateTime now = DateTime.UtcNow;
		this.dailyVideoStamp = now;
		Debug.Log("UpdateDailyVideoTimeStamp :" + now);
		DatabaseManager.SharedManager.Save(
			"UPDATE PlayerMeta SET " +
			"  strValue = '" + this.dailyVideoStamp.Year + "-" + this.dailyVideoStamp.Month + "-" + this.dailyVideoStamp.Day + "-" + this.dailyVideoStamp.Hour + "-" + this.dailyVideoStamp.Minute + "-" + this.dailyVideoStamp.Second + "'" +
			" WHERE playerId = " + PlayerId +
			" AND metaKey = 'dailyVideoStamp'");
	}
	
	/// <summary>
	/// Reads the four tables in turn for this.playerId. Each query is stepped to its end, so when
	/// several rows match the last one wins. When none match, the fields keep what they already
	/// held.
	/// </summary>
	public void Load()
	{
		SQLiteQuery q;
		string qStr;
		
		qStr = "SELECT * " +
				"FROM Players " +
				"WHERE playerId = " + this.playerId;
		
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, qStr);
		
		while(q.Step())
		{
			playerId = q.GetInteger("playerId");
			playerName = q.GetString("playerName");
			exp = q.GetInteger("exp");
			energy = q.GetInteger("energy");
			maxEnergy = q.GetInteger("maxEnergy");
			coins = q.GetInteger("coins");
			gems = q.GetInteger("gems");
			currentBoyfriendId = q.GetInteger("boyfriendId");
			
			gameId = q.GetString("gameId");
			setSkill(new Skill(q.GetString("skills")));
			profilePicURL = q.GetString("profilePicURL");
			titleSkill = q.GetInteger("titleSkill");
			
			// These are the same cacher setters the Gain methods call after each change, so the
			// cacher starts from the loaded values.
			DatabaseManager.SharedManager.cacher.setCoins(coins);
			DatabaseManager.SharedManager.cacher.setExp(exp);
			DatabaseManager.SharedManager.cacher.setEnergy(energy);
			DatabaseManager.SharedManager.cacher.setGems(gems);
			DatabaseManager.SharedManager.cacher.setMaxEnergy(maxEnergy);
		}
		
		// 释放数据库对象
		q.Release();
		
		qStr = 	"SELECT * " +
				"FROM PlayerMeta " +
				"WHERE playerId = " + this.playerId;
		
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, qStr);
		while (q.Step())
		{
			// Keys not handled by any branch below are skipped.
			string metaKey = q.GetString("metaKey");
			if (metaKey.Equals("energyTimer"))
			{
				energyTimer = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("energyInterval"))
			{
				energyInterval = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("streetPosition"))
			{
				streetPosition = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("minimapPosition"))
			{
				// Expects "x|y". A value without '|' or with parts that are not integers makes the
				// index or int.Parse throw.
				minimapPosition = new Vector2(
					int.Parse(q.GetString("strValue").Split('|')[0]),
					int.Parse(q.GetString("strValue").Split('|')[1]));
			}
			else if (metaKey.Equals("dlcVersion"))
			{
				Globals.currentDLCVersion = q.GetInteger("intValue");
				Globals.apparentDLCVersion = Globals.currentDLCVersion;
			}
			else if (metaKey.Equals("dlcProgress"))
			{
				Globals.dlcProgress = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("timeStamp"))
			{
				string[] timeSplit = q.GetString("strValue").Split('-');
				timeStamp = new DateTime(int.Parse(timeSplit[0]), int.Parse(timeSplit[1]), int.Parse(timeSplit[2]), int.Parse(timeSplit[3]), int.Parse(timeSplit[4]), int.Parse(timeSplit[5]));
			}
			else if (metaKey.Equals("dailyBonusDay"))
			{
				dailyBonusDay = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("dailyBonusStamp"))
			{
				string[] timeSplit = q.GetString("strValue").Split('-');
				dailyBonusStamp = new DateTime(int.Parse(timeSplit[0]), int.Parse(timeSplit[1]), int.Parse(timeSplit[2]), int.Parse(timeSplit[3]), int.Parse(timeSplit[4]), int.Parse(timeSplit[5]));
			}
			else if (metaKey.Equals("dailyVideoStamp"))
			{
				string[] timeSplit = q.GetString("strValue").Split('-');
				dailyVideoStamp = new DateTime(int.Parse(timeSplit[0]), int.Parse(timeSplit[1]), int.Parse(timeSplit[2]), int.Parse(timeSplit[3]), int.Parse(timeSplit[4]), int.Parse(timeSplit[5]));
			}
			else if (metaKey.Equals("visitedGameIds"))
			{
				// An empty value, or one with no '-' and so no date part, leaves
				// Globals.visitedGameIds as a new empty list. Otherwise the existing list is
				// cleared and refilled: each record is split on ',' into id and date, and the date
				// on '-' into six integers.
				if (!q.GetString("strValue").Equals(string.Empty))
				{
					if (q.GetString("strValue").Contains("-"))
					{
						Globals.visitedGameIds.Clear();
						string[] records = q.GetString("strValue").Split('|');
						foreach (string record in records) {
							string[] recordParts = record.Split(',');
							string[] dateParts = recordParts[1].Split('-');
							Globals.visitedGameIds.Add(
								new VisitRecord(
									recordParts[0],
									new DateTime(int.Parse(dateParts[0]),
									int.Parse(dateParts[1]),
									int.Parse(dateParts[2]),
									int.Parse(dateParts[3]),
									int.Parse(dateParts[4]),
									int.Parse(dateParts[5]))));
						}
					}
					else
					{
						Globals.visitedGameIds = new List<VisitRecord>();
					}
				}
				else
				{
					Globals.visitedGameIds = new List<VisitRecord>();
				}
			}
			else if (metaKey.Equals("currentQuestIds"))
			{
				if (!q.GetString("strValue").Equals(string.Empty))
				{
					// Replaces the whole current quest list, looking up each id with int.Parse and
					// Quests.GetQuest.
					string[] ids = q.GetString("strValue").Split(',');
					
					Quests.currentQuests = new List<Quest>();
					foreach (string id in ids)
					{
						Quests.currentQuests.Add( Quests.GetQuest(int.Parse(id)) );
					}
				}
				else {
					Log.Debug ("quest error");
					Quests.RefreshQuestList();
				}
			}
			else if (metaKey.Equals("settings_bgm"))
			{
				Globals.settings_bgm = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("settings_sfx"))
			{
				Globals.settings_sfx = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("settings_notification"))
			{
				Globals.settings_notification = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("canShowRatePopup"))
			{
				Globals.canShowRatePopup = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("settings_langCode"))
			{
				Globals.langCode = q.GetString("strValue");
			}
			else if (metaKey.Equals("lastSyncDate"))
			{
				this.lastSyncDate = q.GetString("strValue");
			}
			else if (metaKey.Equals("initializedPlayer"))
			{
				// Save stores 1 or 0; any other value reads as false.
				this.initializedPlayer = q.GetInteger("intValue") == 1;
			}
			else if (metaKey.Equals("scrolledQuest"))
			{
				this.scrolledQuest = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("numOfSessions"))
			{
				this.numOfSessions = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("clothMatchTotalScore"))
			{
				this.clothMatchTotalScore = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("clothMatchHighScore"))
			{
				this.clothMatchHighScore = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("rougeAlpha"))
			{
				this.rougeAlpha = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("eyeShadowAlpha"))
			{
				this.eyeShadowAlpha = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("playerDLCVersion"))
			{
				this.playerDLCVersion = q.GetInteger("intValue");
			}
			else if (metaKey.Equals("startPlayTime"))
			{
				Globals.startPlayTime = q.GetString("strValue");
			}
			else if (metaKey.Equals("isCracked"))
			{
				Globals.isCracked = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("isIAP"))
			{
				Globals.isIAP = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("hasFirstDLC"))
			{
				Globals.hasFirstDLC = System.Boolean.Parse(q.GetString("strValue"));
			}
			else if (metaKey.Equals("iapRecord"))
			{
				Globals.iapRecord = q.GetString("strValue");
			}
			else if (metaKey.Equals("bundleVersion"))
			{
				Globals.bundleVersion = q.GetString("strValue");
			}
		}
		q.Release();
		
		// Cleared first so that a player with no PlayersToItems row ends up with empty lists, not
		// items left over from before.
		owningItems.Clear();
		wearingItems.Clear();
		
		qStr = "SELECT * " +
				"FROM PlayersToItems " +
				"WHERE playerId = " + this.playerId;
		
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, qStr);
		while (q.Step())
		{
			owningItems = Items.stringToItemList(q.GetString("purchasedItems"));
			wearingItems = Items.stringToItemList(q.GetString("wearingItems"));
		}
		q.Release();
		
		qStr = "SELECT * " +
				"FROM PlayersToSocials " +
				"WHERE playerId = " + this.playerId;
		
		q = new SQLiteQuery(DatabaseManager.SharedManager.db, qStr);
		while (q.Step())
		{
			// The three checks are separate ifs; a row whose socialType matches none of them is
			// ignored.
			if (q.GetString("socialType").Equals("FACEBOOK"))
			{
				this.facebookElement.socialId = q.GetString("socialId");
				this.facebookElement.appearName = q.GetString("appearName");
			}
			if (q.GetString("socialType").Equals("GOOGLEPLUS"))
			{
				this.googlePlusElement.socialId = q.GetString("socialId");
				this.googlePlusElement.appearName = q.GetString("appearName");
			}
			if (q.GetString("socialType").Equals("TWITTER"))
			{
				this.twitterElement.socialId = q.GetString("socialId");
				this.twitterElement.appearName = q.GetString("appearName");
				// If the query has no loginName or loginPassword column, GetString throws. The
				// catch logs this and keeps whatever login values the element already held, while
				// the id and name set above still apply.
				try {
					//new version
					this.twitterElement.loginName = q.GetString("loginName");
					this.twitterElement.loginPassword = q.GetString("loginPassword");
				}
				catch (Exception) {
					Log.Debug("No field for loginName or loginPassword");
				}
			}
		}
		q.Release();
	}

	/// <summary>
	/// Reads Globals.mainPlayer.Exp, not this instance's exp.
	/// </summary>
	public int getLevelByExp()
	{
		return getLevelByExp(Globals.mainPlayer.Exp);
	}
	
	/// <summary>
	/// Returns the first level i, counting from 1, whose next threshold expTable[i + 1] is above e;
	/// entry 0 is never compared. With the table {0, 0, 100, 300, 600}, e = 50 gives 1 and e = 150
	/// gives 2. e = 700 passes every threshold and gets Count - 1 = 4.
	/// </summary>
	public int getLevelByExp(int e)
	{
		for (int i = 1; i <= ExpTable.expTable.Count - 2; i++) {
			if (e < ExpTable.expTable[i + 1]) {
				return i;
			}
		}

		return ExpTable.expTable.Count - 1;
	}
	
	/// <summary>
	/// Changes Globals.mainPlayer, whichever instance it is called on. A zero increment returns at
	/// once, as does a player already at level Count - 1.
	/// </summary>
	public void GainExp(int increment)
	{
		if (increment == 0)
		{
			return;
		}
		
		if (Globals.mainPlayer.Level >= (ExpTable.expTable.Count - 1))
		{
			// max level
			return;
		}
		
		int before = Globals.mainPlayer.Level;
		
		// Checks the value from before the change. If the check fails, BanAction runs and no
		// experience is added.
		if (!DatabaseManager.SharedManager.cacher.verifyExp(Globals.mainPlayer.Exp))
		{
			BanAction();
			return;
		}
		
		Globals.mainPlayer.Exp += increment;
		DatabaseManager.SharedManager.cacher.setExp(Globals.mainPlayer.Exp);
		
		// Level is recomputed from the new experience, so a gain that jumps several levels still
		// shows one popup.
		if (Globals.mainPlayer.Level > before)
		{
			Reward r = new Reward(0, 1, 0, 10, 0, 0, string.Empty, new Skill(new int[]{0, 0, 0, 0, 0}));
			PopupManager.ShowLevelUpPopup(r, true);
			
			Hashtable paramsMap = new Hashtable();
			paramsMap["Level"] = Globals.mainPlayer.Level;
			
			MunerisManager.SharedManager.LogFlurryEventWithParams(MunerisManager.FlurryEvent.Current_Level, paramsMap);
		}
		
		//update topmenu effect
		GameObject topMenu = GameObject.Find("TopMenu");
		// The animation is skipped when the scene has no TopMenu object carrying a TopMenuManager;
		// the value has already changed either way.
		if (topMenu != null)
		{
			TopMenuManager tm = topMenu.GetComponent<TopMenuManager>();
			if (tm != null)
			{
				tm.GainExpAnimation(increment);
			}
		}
		
		// munerisOffer
		
		int after = Globals.mainPlayer.Level;
		// Runs on every gain that leaves the level at 2 or 3, not only on the gain that first
		// reaches it.
		if (after == 2)
		{
			MunerisManager.SharedManager.CompletePPA(MunerisManager.PPA.ReachLevel2);
		}
		else if (after == 3)
		{
			MunerisManager.SharedManager.CompletePPA(MunerisManager.PPA.ReachLevel3);
		}
	}
	
	public void GainEnergy(int increment)
	{
		GainEnergy(increment, true);
	}
	
	/// <summary>
	/// effected only controls the top menu animation; the stored energy changes either way.
	/// </summary>
	public void GainEnergy(int increment, bool effected)
	{
		if (increment == 0)
		{
			return;
		}
		
		// Checked before the increment is applied, so spending from full energy restarts the
		// regeneration timer at a full interval.
		if (Globals.mainPlayer.Energy == Globals.mainPlayer.MaxEnergy)
		{
			Globals.mainPlayer.EnergyTimer = Globals.mainPlayer.EnergyInterval;
		}
		
		// Clamped to the range 0 to MaxEnergy. With energy 8 and a maximum of 10, +5 gives 10 and
		// -12 gives 0.
		int resultant = Mathf.Min(Mathf.Max(0, Globals.mainPlayer.Energy + increment), Globals.mainPlayer.MaxEnergy);
		
		// Both checks use the values from before the change. A failure in either calls BanAction
		// and leaves energy as it was, although the timer reset above has already happened.
		if (!DatabaseManager.SharedManager.cacher.verifyEnergy(Globals.mainPlayer.Energy))
		{
			BanAction();
			return;
		}
		
		if (!DatabaseManager.SharedManager.cacher.verifyMaxEnergy(Globals.mainPlayer.MaxEnergy))
		{
			BanAction();
			return;
		}
		
		Globals.mainPlayer.Energy = resultant;
		DatabaseManager.SharedManager.cacher.setEnergy(Globals.mainPlayer.energy);
		
		if (effected)
		{
			//update topmenu effect
			GameObject topMenu = GameObject.Find("TopMenu");
			if (topMenu != null)
			{
				TopMenuManager tm = topMenu.GetComponent<TopMenuManager>();
				if (tm != null)
				{
					tm.GainEnergyAnimation(increment);
				}
			}
		}
	}
	
	/// <summary>
	/// Coins are added without clamping, so a negative increment subtracts with no floor at zero.
	/// </summary>
	public void GainCoins(int increment)
	{
		if (increment == 0)
		{
			return;
		}
		
		if (!DatabaseManager.SharedManager.cacher.verifyCoins(Globals.mainPlayer.Coins))
		{
			BanAction();
			return;
		}
		
		Globals.mainPlayer.Coins += increment;
		DatabaseManager.SharedManager.cacher.setCoins(Globals.mainPlayer.Coins);
		
		//update topmenu effect
		GameObject topMenu = GameObject.Find("TopMenu");
		if (topMenu != null)
		{
			TopMenuManager tm = topMenu.GetComponent<TopMenuManager>();
			if (tm != null)
			{
				tm.GainCoinsAnimation(increment);
			}
		}
	}
	
	/// <summary>
	/// Follows the GainCoins pattern for gems: check the old value, add without clamping, update
	/// the cacher, then animate.
	/// </summary>
	public void GainGems(int increment)
	{
		if (increment == 0)
		{
			return;
		}
		
		if (!DatabaseManager.SharedManager.cacher.verifyGems(Globals.mainPlayer.Gems))
		{
			BanAction();
			return;
		}
		
		Globals.mainPlayer.Gems += increment;
		DatabaseManager.SharedManager.cacher.setGems(Globals.mainPlayer.Gems);
		
		//update topmenu effect
		GameObject topMenu = GameObject.Find("TopMenu");
		if (topMenu != null)
		{
			TopMenuManager tm = topMenu.GetComponent<TopMenuManager>();
			if (tm != null)
			{
				tm.GainGemsAnimation(increment);
			}
		}
	}
	
	/// <summary>
	/// Only sets the flag. Save stores it under the isCracked meta key and Load restores it into
	/// Globals.
	/// </summary>
	public void BanAction()
	{
		Globals.isCracked = true;
	}
	
}
