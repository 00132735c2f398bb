CREATE TABLE Players (playerId INTEGER PRIMARY KEY, playerName TEXT, exp INTEGER, energy INTEGER, maxEnergy INTEGER, coins INTEGER, gems INTEGER, profilePicURL TEXT, boyfriendId INTEGER, skills TEXT, gameId TEXT, titleSkill INTEGER);
CREATE TABLE PlayerMeta (playerId INTEGER, metaKey TEXT, intValue INTEGER DEFAULT 0, strValue TEXT DEFAULT '');
CREATE TABLE PlayersToItems (playerId INTEGER, purchasedItems TEXT, wearingItems TEXT);
CREATE TABLE PlayersToSocials (playerId INTEGER, socialType TEXT, socialId TEXT, appearName TEXT, loginName TEXT, loginPassword TEXT);
CREATE TABLE ExpTable (level INTEGER PRIMARY KEY, exp INTEGER);
CREATE TABLE Boyfriends (boyfriendId INTEGER PRIMARY KEY, boyfriendName TEXT, flirtExp INTEGER, maxFlirtExp INTEGER, energyCost INTEGER, coinsCost INTEGER, gemsCost INTEGER, energyRepeat INTEGER, coinsRepeat INTEGER, gemsRepeat INTEGER, rewardTimer INTEGER, dlcId INTEGER);
CREATE TABLE ItemSubcategories (subcategoryId INTEGER PRIMARY KEY, name TEXT);
CREATE TABLE Items (itemId INTEGER PRIMARY KEY, subcategoryId INTEGER);
CREATE TABLE ItemConflicts (subcategoryId INTEGER, conflictId INTEGER);
CREATE TABLE Quests (activityId INTEGER PRIMARY KEY);

INSERT INTO Players VALUES (1, 'Andy', 50, 10, 10, 500, 20, '', 0, '1,0,0,0,0', '', 0);
INSERT INTO PlayerMeta (playerId, metaKey, intValue) VALUES
	(1, 'energyTimer', 300), (1, 'energyInterval', 300), (1, 'streetPosition', 0), (1, 'dlcVersion', 1),
	(1, 'dlcProgress', 0), (1, 'dailyBonusDay', 1), (1, 'initializedPlayer', 1), (1, 'numOfSessions', 0),
	(1, 'clothMatchTotalScore', 0), (1, 'clothMatchHighScore', 0), (1, 'rougeAlpha', 127),
	(1, 'eyeShadowAlpha', 127), (1, 'playerDLCVersion', 1);
INSERT INTO PlayerMeta (playerId, metaKey, strValue) VALUES
	(1, 'minimapPosition', '0|0'), (1, 'timeStamp', '2026-1-1-0-0-0'), (1, 'dailyBonusStamp', '2026-1-1-0-0-0'),
	(1, 'dailyVideoStamp', '2026-1-1-0-0-0'), (1, 'visitedGameIds', ''), (1, 'currentQuestIds', '1,2'),
	(1, 'settings_bgm', 'True'), (1, 'settings_sfx', 'True'), (1, 'settings_notification', 'True'),
	(1, 'canShowRatePopup', 'True'), (1, 'settings_langCode', 'en'), (1, 'lastSyncDate', '2026-1-1-0-0-0'),
	(1, 'scrolledQuest', 'False'), (1, 'startPlayTime', '2026-1-1-0-0-0'), (1, 'isCracked', 'False'),
	(1, 'isIAP', 'False'), (1, 'hasFirstDLC', 'False'), (1, 'iapRecord', ''), (1, 'bundleVersion', '1.0');
INSERT INTO PlayersToItems VALUES (1, '101,102,201,301,401', '101,201,401');
INSERT INTO PlayersToSocials VALUES (1, 'FACEBOOK', '', '', '', ''), (1, 'GOOGLEPLUS', '', '', '', ''), (1, 'TWITTER', '', '', '', '');

INSERT INTO ExpTable VALUES (0, 0), (1, 0), (2, 100), (3, 250), (4, 500), (5, 1000);
INSERT INTO Boyfriends VALUES
	(1, 'Ryan', 0, 100, 2, 100, 5, 5, 4, 3, -1, 0),
	(2, 'Leo', 40, 120, 3, 150, 8, 4, 4, 2, 3600, 0),
	(3, 'Kai', 0, 150, 3, 200, 10, 5, 5, 3, -1, 1);
INSERT INTO ItemSubcategories VALUES (1, 'tops'), (2, 'bottoms'), (3, 'dresses'), (4, 'shoes');
INSERT INTO Items VALUES (101, 1), (102, 1), (201, 2), (301, 3), (401, 4);
INSERT INTO ItemConflicts VALUES (3, 2);
INSERT INTO Quests VALUES (1), (2), (3), (4);
