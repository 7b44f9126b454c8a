/*
 * Tests the daily-reward screen and check-in streak: SavedCheckin stores a past check-in date, a
 * streak and zero coins, then boots again keeping preferences, and the tests check the day count,
 * coins, lit rows, navigation or achievement that result.
 */
using System;
using UnityEngine;
using Xunit;

public class DailyTests
{
	static void SavedCheckin(int daysAgo, int streak)
	{
		Run.Boot();
		MGLocalStorage.setString("lastCheckinDate", DateTime.Now.Date.AddDays(-daysAgo).ToString("yyyy-MM-dd"));
		MGLocalStorage.setInt("daysInARow", streak);
		MGLocalStorage.setInt("numCoins", 0);
		Run.Boot(keepPrefs: true);
	}

	static bool Lit(string title)
	{
		// A row counts as lit when its title text has zero red.
		return Run.text(title).color.r == 0f;
	}

	[Fact]
	public void FirstVisitShowsUnlitRowsAndOnwardToMainMenu()
	{
		Run.Boot();
		MGMenuSystem.instance.openUIScreen<UI_Screen_DailyRewards>();
		Assert.NotNull(Run.text("Come back each day for rewards!"));
		foreach (string day in new[] { "DAY 2", "DAY 3", "DAY 4", "DAY 5", "DAY 6" })
		{
			Assert.False(Lit(day));
		}
		Run.Tap("COOL! ONWARD!");
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);

		Run.Tap("DAILY REWARDS");
		Assert.IsType<UI_Screen_DailyRewards>(Run.screen);
		Assert.Null(Run.text("COOL! ONWARD!"));
		Run.Tap(Run.at(Run.obj("gBtnBack")));
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
	}

	[Fact]
	public void ThirdDayInARowLightsTwoRowsAndPaysOnce()
	{
		// Yesterday with a streak of 2 makes today day 3 and pays the day 3 reward.
		SavedCheckin(1, 2);
		Assert.Equal(3, GE_GameSettings.GetDaysSinceLastPlayed());
		Assert.Equal(GE_GameSettings.dailyRewardDay3, GE_GameSettings.numCoins);
		MGMenuSystem.instance.openUIScreen<UI_Screen_DailyRewards>();
		Assert.True(Lit("DAY 2"));
		Assert.True(Lit("DAY 3"));
		Assert.False(Lit("DAY 4"));

		// A second boot on the same day must leave the coins unchanged, so the reward is paid
		// once.
		Run.Boot(keepPrefs: true);
		GE_Timer.instance.recheck();
		Assert.Equal(GE_GameSettings.dailyRewardDay3, GE_GameSettings.numCoins);
	}

	[Fact]
	public void MissedDayResetsStreak()
	{
		// Two days ago breaks the streak: the count restarts at 1 with no coins.
		SavedCheckin(2, 5);
		Assert.Equal(1, GE_GameSettings.GetDaysSinceLastPlayed());
		Assert.Equal(0, GE_GameSettings.numCoins);
	}

	[Fact]
	public void WeekInARowUnlocksAchievement()
	{
		MGGameServices.achieved.Clear();
		SavedCheckin(1, 6);
		Assert.Contains(DAchievement.play_week, MGGameServices.achieved);
		Assert.Equal(GE_GameSettings.dailyRewardDay6, GE_GameSettings.numCoins);
	}
}
