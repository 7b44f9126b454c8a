/*
 * Covers start-up: the cross-promo screen, the launch screen and the version check against
 * settings from the local test server. ToLaunch puts a settings JSON on the server, boots without
 * skipping menus and waits until the launch screen replaces the cross-promo one. The tests then
 * run frames until the main menu, an update-notes panel or an update reminder appears. They check
 * server values applied to the game, copies kept in local storage and the version comparison
 * itself.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	static void ToLaunch(string serverVersion, string vnum = "1.2.0", bool keepPrefs = false, string serverHost = null)
	{
		// updateNotes splits on the slash, so "Faster cars/New track" shows as two labels;
		// timeTilMaxSpeed 12 and carDataFrequency 45 are checked once the main menu opens.
		Run.settings = "{\"version\":\"" + serverVersion + "\",\"updateNotes\":\"Faster cars/New track\",\"timeTilMaxSpeed\":12,\"carDataFrequency\":45}";
		Run.Boot(vnum, false, keepPrefs, serverHost);
		Assert.IsType<UI_Screen_CrossPromo>(Run.screen);
		Run.Wait(2.1f);
		Assert.IsType<UI_Screen_Launch>(Run.screen);
	}

	[Fact]
	public void SkipMenusStartsAtLevelSelect()
	{
		Run.Boot();
		Assert.IsType<UI_Screen_LevelSelect>(Run.screen);
	}

	[Fact]
	public void EqualVersionOpensMainMenuWithServerSettings()
	{
		ToLaunch("1.2.0");
		Run.Until(() => Run.screen is UI_Screen_MainMenu);
		Assert.Equal(12f, GE_GameSettings.timeTilMaxSpeed);
		// The interval field is private, so it is read by reflection; the server's
		// carDataFrequency of 45 must land there.
		Assert.Equal(45f, typeof(GE_Main).GetField("_carDataInterval", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GE_Main.instance));
		Assert.Null(Run.text("GAME UPDATED!"));
	}

	[Fact]
	public void NewerBuildShowsUpdateNotesOnceWithReward()
	{
		// Booting build 1.1.0 against server 1.2.0 saves lastSavedLocalVersion. Rebooting as 1.2.0
		// over the same prefs counts as an update, which shows the notes and grants
		// updateRewardCoins. A third boot at the same version goes straight to the main menu with
		// the coin total unchanged, so the reward is not paid twice.
		ToLaunch("1.2.0", "1.1.0");
		Run.Until(() => MGLocalStorage.getString("lastSavedLocalVersion", "") != "");
		Run.Boot("1.2.0", false, true);
		Run.Wait(2.1f);
		Run.Until(() => Run.text("GAME UPDATED!") != null);
		Assert.NotNull(Run.text("GAME UPDATED!"));
		Assert.NotNull(Run.text("Faster cars"));
		Assert.NotNull(Run.text("New track"));
		Assert.NotNull(Run.text("Version 1.2.0"));
		Assert.Equal(GE_GameSettings.updateRewardCoins, GE_GameSettings.numCoins);
		Run.Tap(Run.at(Run.obj("gBtnplayBase")));
		Run.Wait(1);
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);

		ToLaunch("1.2.0", "1.2.0", true);
		Run.Until(() => Run.screen is UI_Screen_MainMenu);
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
		Assert.Equal(GE_GameSettings.updateRewardCoins, GE_GameSettings.numCoins);
	}

	[Fact]
	public void NewerServerShowsReminderThatOpensStoreAndBackGoesOn()
	{
		// Server 1.3.0 is newer than the 1.2.0 build, so a reminder appears; its button logs an
		// OpenURL to the store listing while the launch screen stays, and Escape moves on to the
		// main menu.
		ToLaunch("1.3.0");
		Run.Until(() => Run.text("UPDATE AVAILABLE") != null);
		Assert.NotNull(Run.text("UPDATE AVAILABLE"));
		Run.Tap(Run.at(Run.obj("gBtnplayBase")));
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details", Run.output.ToString());
		Assert.IsType<UI_Screen_Launch>(Run.screen);
		Run.Key(KeyCode.Escape);
		Run.Wait(1);
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
	}

	[Fact]
	public void ServerDownFallsBackAfterFiveSeconds()
	{
		// Port 1 on loopback refuses the settings request. Four game-seconds later the launch
		// screen is still shown, and the main menu follows with a could-not-load log line.
		ToLaunch("1.2.0", serverHost: "http://127.0.0.1:1");
		typeof(GE_Main).GetField("_loadStart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GE_Main.instance, System.DateTime.Now.AddMinutes(-2));
		Run.Wait(4, true);
		Assert.IsType<UI_Screen_Launch>(Run.screen);
		Run.Until(() => Run.screen is UI_Screen_MainMenu);
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
		Assert.Contains("could not load vnum", Run.output.ToString());
		Assert.Contains("Analytics MainStart: 12", Run.output.ToString());
	}

	[Fact]
	public void ServerValuesFallBackToStoredCopyUnlessOmitted()
	{
		// The third argument of getString picks the stored copy over the default. After a reboot
		// over the same prefs with empty settings, shareTextString reads "x" with it and "d"
		// without it. Omitted and unknown keys give their defaults.
		Run.settings = "{\"version\":\"1.2.0\",\"updateNotes\":\"a\",\"shareTextString\":\"x\"}";
		Run.Boot();
		// The omit list is static, so it is cleared first to keep entries from earlier tests out
		// of this one.
		MGServerData.omitKeysFromLocalStorage.Clear();
		MGServerData.omitKeysFromLocalStorage.Add("updateNotes");
		MGServerData.instance.loadData("http://settings.example/");
		Run.Until(() => MGLocalStorage.getString("server_shareTextString", "") != "");
		Assert.Equal("x", MGServerData.instance.getString("shareTextString", "d", false));
		Run.settings = "{}";
		Run.Boot(keepPrefs: true);
		Assert.Equal("x", MGServerData.instance.getString("shareTextString", "d", true));
		Assert.Equal("d", MGServerData.instance.getString("shareTextString", "d", false));
		Assert.Equal("d", MGServerData.instance.getString("updateNotes", "d", true));
		Assert.Equal(7, MGServerData.instance.getInt("missing", 7, true));
	}

	[Theory]
	[InlineData("1.2.0", "1.2.0", false, true)]
	[InlineData("1.2.0", "1.2.0", true, false)]
	[InlineData("1.10.0", "1.9.5", false, true)]
	[InlineData("1.2", "1.2.0.1", false, false)]
	[InlineData("2.0.0", "10.0.0", false, false)]
	public void VersionsCompareByNumberPartByPart(string a, string b, bool strict, bool expected)
	{
		// True means a is at least b, compared as numbers part by part. 1.10.0 beats 1.9.5 because
		// 10 > 9, and 2.0.0 loses to 10.0.0. Strict makes equal versions false, and 1.2 ranks
		// below 1.2.0.1.
		Assert.Equal(expected, MGServerData.IsVersionNewerOrEqual(a, b, strict));
	}
}
