/*
 * The game's settings and saved progress: balancing and ad values from the server, coins,
 * missions, distance records, cars and purchases, and the daily check-in streak with its rewards.
 */
using System;
using UnityEngine;

public static class GE_GameSettings
{
	// balancing (from the server)
	public static float timeTilMaxSpeed = 20f;
	/// <summary>
	/// A mission's reward is base + inc × (number − 1). For example, mission 3 pays 50 + 25 × 2 =
	/// 100 coins.
	/// </summary>
	public static int missionRewardBase = 50;
	public static int missionRewardInc = 25;
	/// <summary>
	/// nextCarCost grows by carCostIncrease for each car owned beyond the free one.
	/// </summary>
	public static int baseCarCost = 500;
	public static int carCostIncrease = 250;
	public static int missionSkipCost = 100;
	
	// ads
	public static bool useAds = true;
	public static float minimumDistanceToShowAd = 500f;
	public static float minimumMinutesToShowFirstAd = 3f;
	public static float minimumMinutesBetweenAds = 3f;
	public static int minimumRacesBetweenAds = 3;
	public static int maxRacesBetweenAds = 6;
	
	// cross promotion, rating, beta
	public static int showCrossPromoEvery = 5;
	public static int howManyHoursBeforeSecondRate = 48;
	public static int howManyTimesBeatRecordBeforeRate = 3;
	public static int howManyDeathsBeforeSecondRate = 30;
	public static int betaExpiryHours = 0;
	public static DateTime betaExpiryDeadlineDate = new DateTime(2030, 1, 1);
	public static string prereleaseVersion = string.Empty;
	public static bool doesBetaExpire = false;
	public static string tutorialVideoURL = string.Empty;
	
	// misc
	public static float boomGateChance = 0.1f;
	public static float badRunDistance = 200f;
	public static float badRunSpeedStep = 0.1f;
	public static float badRunMinSpeedPercent = 0.5f;
	public static string overrideIntroCarUnlock = string.Empty;
	public static bool showFailyBrakesButton = false;
	public static string failyBrakesURLiOS = string.Empty;
	public static string failyBrakesURLAndroid = string.Empty;
	public static string shareTextString = "I drifted a long way!";
	public static bool offlineCoinsAllowed = true;
	public static int updateRewardCoins = 250;
	
	// daily rewards, by days played in a row
	public static int dailyRewardDay2 = 50;
	public static int dailyRewardDay3 = 100;
	public static int dailyRewardDay4 = 150;
	public static int dailyRewardDay5 = 200;
	public static int dailyRewardDay6 = 300;
	
	/// <summary>
	/// Starts at 0 until init reads the saved level.
	/// </summary>
	public static int performanceLevel;
	public static int coinsPreAddition;
	
	public static void init()
	{
		performanceLevel = MGLocalStorage.getInt("performanceLevel", performanceLevel);
		QualitySettings.SetQualityLevel(performanceLevel);
	}
	
	/// <summary>
	/// Sets the level for this session only, because nothing is written to storage.
	/// </summary>
	public static void AutoSwitchPerformance(int inLevel)
	{
		performanceLevel = inLevel;
		QualitySettings.SetQualityLevel(inLevel);
	}
	
	public static int timesOpenedGame
	{
		get { return MGLocalStorage.getInt("timesOpenedGame", 0); }
		set { MGLocalStorage.setInt("timesOpenedGame", value); }
	}
	
	#region coins
	/// <summary>
	/// Each read and write goes straight to PlayerPrefs under the current save slot.
	/// </summary>
	public static int numCoins
	{
		get { return MGLocalStorage.getInt("numCoins", 0); }
		set { MGLocalStorage.setInt("numCoins", value); }
	}
	
	/// <summary>
	/// Works as a read, then an add, then a write to storage. A negative amount lowers the count.
	/// </summary>
	public static void addCoins(int inCoins)
	{
		numCoins += inCoins;
	}
	
	/// <summary>
	/// The count is lowered without any check against the balance.
	/// </summary>
	public static void spendCoins(int inCoins)
	{
		numCoins -= inCoins;
	}
	
	/// <summary>
	/// Coins are earned while online, or offline when the server allows it.
	/// </summary>
	public static bool canGetCoins
	{
		// The server flag is checked first. GE_Main.instance is only needed when offline coins are
		// not allowed.
		get { return offlineCoinsAllowed || GE_Main.instance.isOnline; }
	}
	#endregion
	
	#region missions
	public static int getMissionNum()
	{
		// Missions are numbered from 1, and that is also the start value when nothing is saved.
		return MGLocalStorage.getInt("missionNum", 1);
	}
	
	public static GE_MissionItem getCurrentMission()
	{
		return new GE_MissionItem(getMissionNum());
	}
	
	public static bool missionAvailable
	{
		// True for missions 1 to 50. Passing mission 50 moves the number to 51, which ends the
		// series.
		get { return getMissionNum() <= GE_MissionItem.numMissions; }
	}
	
	public static int currentMissionAttempts
	{
		get { return MGLocalStorage.getInt("missionAttempts", 0); }
		set { MGLocalStorage.setInt("missionAttempts", value); }
	}
	
	/// <summary>
	/// Moves on to the next mission, with no attempts yet.
	/// </summary>
	public static void skipMission()
	{
		// The engine also calls this when a mission is passed, so passing and skipping both move
		// on the same way.
		MGLocalStorage.setInt("missionNum", getMissionNum() + 1);
		currentMissionAttempts = 0;
	}
	#endregion
	
	public static int getDistanceRecord(DataTypes.Tracks inLevel)
	{
		// The key uses the enum name, as in "record_coast". The engine saves distances in tenths
		// of a metre.
		return MGLocalStorage.getInt("record_" + inLevel, 0);
	}
	
	public static void setDistanceRecord(DataTypes.Tracks inLevel, int inDistance)
	{
		MGLocalStorage.setInt("record_" + inLevel, inDistance);
	}
	
	public static bool hasPlayedTutorial
	{
		get { return MGLocalStorage.getInt("hasPlayedTutorial", 0) > 0; }
		set { MGLocalStorage.setInt("hasPlayedTutorial", value ? 1 : 0); }
	}
	
	#region cars and purchases
	public static string selectedCar
	{
		// With nothing saved, the first car in Data.Cars is used, which is "hatch".
		get { return MGLocalStorage.getString("selectedCar", Data.Cars[0].id); }
		set { MGLocalStorage.setString("selectedCar", value); }
	}
	
	public static bool isCarOwned(string inID)
	{
		// The first car counts as owned with no stored flag.
		return inID == Data.Cars[0].id || MGLocalStorage.getInt("car_" + inID, 0) > 0;
	}
	
	public static void unlockCar(string inID)
	{
		// Only sets the flag, leaving numCarsOwned unchanged.
		MGLocalStorage.setInt("car_" + inID, 1);
	}
	
	public static int numCarsOwned
	{
		// The default of 1 counts the free first car.
		get { return MGLocalStorage.getInt("numCarsOwned", 1); }
		set { MGLocalStorage.setInt("numCarsOwned", value); }
	}
	
	public static int nextCarCost
	{
		// Owning 1 car gives 500 + 250 × 0 = 500. Owning 3 gives 500 + 250 × 2 = 1000.
		get { return baseCarCost + carCostIncrease * (numCarsOwned - 1); }
	}
	
	public static void setItemPurchaseded(string inProductID)
	{
		// Lowercasing on both set and check makes the product id case-insensitive.
		MGLocalStorage.setInt("iap_" + inProductID.ToLower(), 1);
	}
	
	public static bool hasPurchasediAP(string inProductID)
	{
		return MGLocalStorage.getInt("iap_" + inProductID.ToLower(), 0) > 0;
	}
	#endregion
	
	#region daily rewards
	static DateTime today
	{
		// The time of day is dropped, so check-ins compare by local calendar day.
		get { return DateTime.Now.Date; }
	}
	
	static DateTime lastCheckin
	{
		get
		{
			DateTime d;
			// A missing or unparsable date gives MinValue. That never equals today or yesterday,
			// so the streak restarts at 1.
			return DateTime.TryParse(MGLocalStorage.getString("lastCheckinDate", string.Empty), out d) ? d.Date : DateTime.MinValue;
		}
	}
	
	/// <summary>
	/// The number of days in a row the game has been played, today included once checked in:
	/// yesterday's streak goes on by one, a missed day starts again at one.
	/// </summary>
	public static int GetDaysSinceLastPlayed()
	{
		// With a streak of 3, a check-in today returns 3, yesterday's returns 4, and an earlier
		// one returns 1.
		int streak = MGLocalStorage.getInt("daysInARow", 0);
		
		if (lastCheckin == today)
		{
			return streak;
		}
		
		return lastCheckin == today.AddDays(-1) ? streak + 1 : 1;
	}
	
	/// <summary>
	/// Records today's check-in; on a new day it grants that day's reward once.
	/// </summary>
	public static void updateDailyRewardsCheckin()
	{
		// Returning early makes further calls on the same day grant nothing.
		if (lastCheckin == today)
		{
			return;
		}
		
		// This must run before lastCheckinDate is written. After that write, lastCheckin equals
		// today and the old streak would come back unchanged.
		int days = GetDaysSinceLastPlayed();
		
		MGLocalStorage.setInt("daysInARow", days);
		MGLocalStorage.setString("lastCheckinDate", today.ToString("yyyy-MM-dd"));
		
		// Indexed by streak length, so days 0 and 1 pay nothing.
		int[] rewards = { 0, 0, dailyRewardDay2, dailyRewardDay3, dailyRewardDay4, dailyRewardDay5, dailyRewardDay6 };
		// Longer streaks are capped at index 6. For example, day 9 gives dailyRewardDay6, which is
		// 300.
		int reward = rewards[Math.Min(days, 6)];
		
		// Zero rewards are skipped, so analytics logs only coins actually added.
		if (reward > 0)
		{
			addCoins(reward);
			GE_Analytics.AcquireCoins(reward, "dailyReward");
		}
	}
	#endregion
}
