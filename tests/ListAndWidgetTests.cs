/*
 * Loads levels through the console host and then inspects widgets directly. It covers the
 * boyfriend list's row order and spacing, the glow button's sprite cycle under Host.Run, the
 * camera projection with and without CameraShift's displacement, and which list manager a category
 * icon informs in the Closet and Shop levels.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The boyfriend list, the glowing button, the camera shift and the category icons, in the levels
/// as the host loads them.
/// </summary>
public class ListAndWidgetTests
{
	[Fact]
	public void BoyfriendListPutsTimersFirstAndRefreshes()
	{
		Game.Start();
		Game.Run("load BoyfriendList", "wait 0.1");
		Transform panel = GameObject.Find("ScrollPanel").transform;
		string[] names = new string[3];
		for (int i = 0; i < 3; i++)
		{
			BoyfriendListItem row = panel.GetChild(i).GetComponent<BoyfriendListItem>();
			names[i] = row.nameLabel.text + row.timerLabel.text + row.background.spriteName + row.transform.localPosition.y;
		}
		// Leo, who has a 3600s timer, comes first, and the rows step down by 133: 0, -133, -266.
		Assert.Equal(new string[]{"Leo3600sbfList_bg_10", "RyanbfList_bg_0-133", "KaibfList_bg_1-266"}, names);
		// Refresh rereads the timers, so the label shows the new 60s.
		Boyfriends.boyfriendsList[0].rewardTimer = 60;
		panel.GetComponent<BoyfriendScrollListManager>().Refresh();
		Assert.Contains("Timer: \"60s\"", Game.Run("screen"));
	}

	[Fact]
	public void GlowButtonStepsThenWaitsAndRestartsOnEnable()
	{
		Game.Start();
		Game.Run("visit 1", "load Boyfriend");
		GameObject glow = GameObject.Find("GlowButton");
		UISprite sprite = glow.GetComponent<UISprite>();
		string seen = sprite.spriteName;
		// Host.Run advances whole 0.02-second frames, so 0.2 seconds is 10 frames, and the sprite
		// name is recorded after each wait.
		foreach (float wait in new float[]{0.2f, 0.4f, 0.2f, 2f})
		{
			Host.Run(wait);
			seen += " " + sprite.spriteName;
		}
		Assert.Equal("glow_01 glow_02 glow_04 $Y%#%#%# glow_01", seen);
		// While inactive, the sprite stays at glow_01; once it is reactivated, the cycle restarts,
		// so 0.2 seconds later it shows glow_02.
		glow.SetActive(false);
		Host.Run(0.4f);
		Assert.Equal("glow_01", sprite.spriteName);
		glow.SetActive(true);
		Host.Run(0.2f);
		Assert.Equal("glow_02", sprite.spriteName);
	}

	[Fact]
	public void CameraShiftMovesTheVanishingPointOnly()
	{
		Game.Start();
		Game.Run("visit 1", "load Boyfriend");
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		Matrix4x4 plain = camera.projectionMatrix;
		// With both displacements at 0, the projection matches the plain one entry by entry to
		// four places.
		camera.GetComponent<CameraShift>().xDisplacement = 0;
		camera.GetComponent<CameraShift>().yDisplacement = 0;
		Game.Run("wait 0.1");
		for (int i = 0; i < 16; i++)
		{
			Assert.Equal(plain[i / 4, i % 4], camera.projectionMatrix[i / 4, i % 4], 4);
		}
		// A fresh load restores the level's displacement: [0,0] and [1,1] are unchanged, while
		// [0,2] and [1,2] become nonzero.
		Game.Run("load Boyfriend", "wait 0.1");
		Matrix4x4 shifted = GameObject.Find("Camera").GetComponent<Camera>().projectionMatrix;
		Assert.Equal(plain[0, 0], shifted[0, 0], 3);
		Assert.Equal(plain[1, 1], shifted[1, 1], 3);
		Assert.NotEqual(0, shifted[0, 2]);
		Assert.NotEqual(0, shifted[1, 2]);
	}

	[Fact]
	public void CategoryIconShowsAndTellsItsLevelsListManager()
	{
		Game.Start();
		// The same tap reaches ClosetScrollListManager in the Closet and ShopScrollListManager in
		// the Shop.
		Assert.Contains("CategoryIcon: sprite category_tops", Game.Run("load Closet", "wait 0.1", "screen", "tap CategoryIcon onClickCategoryIcon"));
		Assert.True(GameObject.Find("ScrollPanelGroup").GetComponent<ClosetScrollListManager>().isTouchingCategoryIcon);
		Game.Run("load Shop", "wait 0.1", "tap CategoryIcon onClickCategoryIcon");
		Assert.True(GameObject.Find("ScrollPanelGroup").GetComponent<ShopScrollListManager>().isTouchingCategoryIcon);
	}
}
