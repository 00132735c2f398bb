/*
 * Drives the dating scene through the console host: each test starts a fresh save, runs commands
 * such as visit, load, tap, wait and screen, and then checks the printed screen, the log and the
 * game's globals. Date visits a boyfriend, loads the Boyfriend level and lets one second of frames
 * run before anything is read. The game state is static and shared, so every test begins with
 * Game.Start.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The dating scene, loaded and tapped through the console host.
/// </summary>
public class BoyfriendSceneTests
{
	/// <summary>
	/// The visit command's arguments pass through unchanged, and the result is whichever boyfriend
	/// VisitBoyfriend last selected.
	/// </summary>
	private static Boyfriend Date(string visit)
	{
		Game.Start();
		Game.Run(visit, "load Boyfriend", "wait 1");
		return VisitBoyfriend.boyfriend;
	}

	[Fact]
	public void OpensAtTheSavedExpWithTheTutorialOnlyOnce()
	{
		Date("visit 2 1 sexy");
		string screen = Game.Run("screen");
		Assert.Contains("NameTag: \"Leo\"", screen);
		Assert.Contains("FlirtPercentage: \"33%\"", screen);
		Assert.Contains("Popup: \"Tutorial page 4\"", screen);
		Assert.Equal("SuperstarStory_CarRomantic", SoundManager.SharedManager.bgm.clip.name);
		Assert.Equal(-1, Globals.globalCharacter.transform.localPosition.x);
		Assert.Equal(1, GameObject.Find("BOYFRIEND").transform.localPosition.x);
		// A second load after closing the popup shows no tutorial, so the tutorial appears only on
		// the first load.
		Assert.DoesNotContain("Tutorial", Game.Run("close", "load Boyfriend", "wait 1", "screen"));
		// While the scene is loaded, a movie video reaches its dismiss handler; after another
		// level is loaded, it no longer does.
		Assert.Contains("OnMovieVideoDismiss", Game.Capture(MunerisManager.SharedManager.ShowMovieVideo));
		Game.Run("load Loading");
		Assert.DoesNotContain("OnMovieVideo", Game.Capture(MunerisManager.SharedManager.ShowMovieVideo));
	}

	[Fact]
	public void MissingContentPackAsksForItAndStops()
	{
		Date("visit 3");
		string screen = Game.Run("screen");
		Assert.Contains("Popup: \"Download content pack 1", screen);
		Assert.Contains("FlirtPercentage: \"\"", screen);
		Assert.DoesNotContain("OnMovieVideo", Game.Capture(MunerisManager.SharedManager.ShowMovieVideo));
	}

	[Fact]
	public void FlirtSpendsOnceAndMovesTheMeter()
	{
		Boyfriend bf = Date("visit 1");
		// The second tap spends nothing more: 20 gems minus one cost of 5 leaves 15, and the meter
		// rises only once, to 33.
		string screen = Game.Run("tap BoyfriendScene Flirt3Clicked", "tap BoyfriendScene Flirt3Clicked", "wait 1", "screen");
		Assert.Equal(15, Globals.mainPlayer.Gems);
		Assert.Equal(33, bf.flirtExp);
		Assert.Contains("FlirtPercentage: \"33%\"", screen);
		Assert.Contains("FlirtHeart: sprite loveBar_heart_02", screen);
		Assert.Contains("Gems: \"15 (-5)\"", screen);
		// The heart rises from y -380 toward 0 in proportion to the meter, so 33% gives -380 + 380
		// * 0.33 = -254.6.
		Assert.Equal(Mathf.Lerp(-380, 0, 0.33f), GameObject.Find("FlirtHeart").transform.localPosition.y, 2);
		Game.Run("tap BoyfriendScene Flirt2Clicked", "wait 1");
		Assert.Equal(400, Globals.mainPlayer.Coins);
		// The coin flirt adds 25 to the gem flirt's 33.
		Assert.Equal(58, bf.flirtExp);
	}

	[Fact]
	public void TooLittleCurrencyOpensThePopupAndSpendsNothing()
	{
		Boyfriend bf = Date("visit 1");
		// 20 gems minus 18 leaves 2, which is three short of the cost of 5.
		Globals.mainPlayer.GainGems(-18);
		Assert.Contains("Popup: \"Not enough Gems: 3 more needed\"", Game.Run("tap BoyfriendScene Flirt3Clicked", "wait 1", "screen"));
		Assert.Equal(2, Globals.mainPlayer.Gems);
		Assert.Equal(0, bf.flirtExp);
	}

	[Fact]
	public void CompletionMakesHimTheBoyfriendAndRefusesMore()
	{
		Boyfriend bf = Date("visit 1");
		string log = Game.Run("tap BoyfriendScene Flirt3Clicked", "wait 0.5", "tap BoyfriendScene Flirt3Clicked", "wait 0.5", "tap BoyfriendScene Flirt3Clicked", "wait 0.5", "tap BoyfriendScene Flirt3Clicked", "wait 0.5");
		Assert.Contains("End=Ryan", log);
		Assert.Equal(1, Globals.mainPlayer.CurrentBoyfriendId);
		Assert.Equal(Boyfriends.checkPoints[0], bf.rewardTimer);
		Assert.Equal("BF_kiss_g", Globals.globalCharacter.animation.clip);
		Assert.Equal("BF_kiss_b", GameObject.Find("BOYFRIEND").animation.clip);
		Assert.Contains("Popup: \"Ryan is your boyfriend now!\"", Game.Run("wait 5", "screen"));
		// Once he is the boyfriend, a further energy flirt spends no energy, and leaving keeps the
		// level loaded.
		Game.Run("tap BoyfriendScene Flirt1Clicked", "tap BoyfriendScene GoToStreetScene", "wait 1");
		Assert.Equal(10, Globals.mainPlayer.Energy);
		Assert.Equal(Scenes.BOYFRIEND, Application.loadedLevelName);
	}

	[Fact]
	public void MovieFlirtIsGrantedOncePerLoad()
	{
		Game.Start();
		// With energy at 0, the energy flirt button offers a movie instead.
		Globals.mainPlayer.GainEnergy(-10);
		Game.Run("visit 1", "load Boyfriend", "wait 1");
		Boyfriend bf = VisitBoyfriend.boyfriend;
		Assert.Contains("typeIcon: sprite mov_btn_01", Game.Run("screen"));
		// A dismiss that arrives before the flirt is tapped grants nothing.
		MunerisCallback.TakeoverLoaded("other");
		MunerisCallback.TakeoverDismiss(MunerisManager.SharedManager.app_event_movie_video);
		Assert.Equal(0, bf.flirtExp);
		Game.Run("tap BoyfriendScene Flirt1Clicked", "wait 1");
		// Only the dismiss after the tap grants the flirt's 33, and energy stays at 0.
		MunerisCallback.TakeoverDismiss(MunerisManager.SharedManager.app_event_movie_video);
		Game.Run("wait 1");
		Assert.Equal(33, bf.flirtExp);
		Assert.Equal(0, Globals.mainPlayer.Energy);
	}

	[Fact]
	public void FlirtMenuSlidesFromItsLoweredStart()
	{
		Date("visit 1");
		Transform menu = GameObject.Find("FlirtMenu").transform;
		Game.Run("tap BoyfriendScene ToggleFlirtMenu", "wait 0.5");
		Assert.Equal(-300, menu.localPosition.y);
		Game.Run("tap BoyfriendScene ToggleFlirtMenu", "wait 0.5");
		// When the menu is lowered again it sits at -600 - 89 = -689.
		Assert.Equal(-600 - (1138 - 960) / 2f, menu.localPosition.y);
		Game.Run("tap BoyfriendScene ShowFlirtMenu", "wait 0.5");
		Assert.Equal(-300, menu.localPosition.y);
		// GameObject.Find gives null for an inactive or destroyed object.
		Assert.Null(GameObject.Find("FlirtTrigger"));
		Assert.NotNull(GameObject.Find("Toggler"));
	}

	[Fact]
	public void LeavingSavesAndLoadsTheStreet()
	{
		Date("visit 1");
		Game.Run("tap BoyfriendScene Flirt3Clicked", "wait 1", "tap BoyfriendScene GoToStreetScene");
		// Leaving goes through the Loading level, and a new Player that loads id 1 from the save
		// sees the spent gems.
		Assert.Equal(Scenes.LOADING, Application.loadedLevelName);
		Player saved = new Player();
		saved.PlayerId = 1;
		saved.Load();
		Assert.Equal(15, saved.Gems);
	}
}
