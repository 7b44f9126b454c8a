/*
 * Checks the game's web traffic against the local test server: batched car stats, a failed post
 * that is logged without stopping play, raw GET and POST results, and restored in-app purchases.
 * Car stats are added through GE_Main and sent after the interval set with setCarDataInterval. The
 * server records them from its d parameter, and the game then clears its stored copy.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class StatsAndServicesTests
{
	[Fact]
	public void CarStatsArePostedOnceAndCleared()
	{
		// Stats is shared across tests, so it is emptied before booting to count only this test's
		// posts.
		lock (Run.stats) { Run.stats.Clear(); }
		Run.Boot();
		GE_Main.instance.setCarDataInterval(3);
		GE_Main.instance.addCarStatsData("hatch", 120);
		GE_Main.instance.addCarStatsData("coupe", 80);
		// One more real second after the first post shows that no second post follows; both
		// entries arrive as one JSON array of name and value pairs.
		Run.Until(() => Run.stats.Count > 0);
		Run.Wait(1, true);
		Assert.Equal(new[] { "[[\"hatch\",120],[\"coupe\",80]]" }, Run.stats.ToArray());
		Assert.Equal("", MGLocalStorage.getString("carData", "x"));
		Assert.Contains("posted car data", Run.output.ToString());
	}

	[Fact]
	public void FailedPostIsLoggedAndGameGoesOn()
	{
		// Posting to a refusing port leads to a logged analytics error, and a run can still be
		// started afterwards.
		Run.Boot(serverHost: "http://127.0.0.1:1");
		GE_Main.instance.setCarDataInterval(1);
		GE_Main.instance.addCarStatsData("hatch", 5);
		Run.Until(() => Run.output.ToString().Contains("carData error"));
		Assert.Contains("Analytics LogError: carData error", Run.output.ToString());
		Run.Tap("COAST 0m");
		Assert.IsType<UI_Screen_Gameplay>(Run.screen);
	}

	[Fact]
	public void GetAndPostReachTheServer()
	{
		Run.settings = "{\"a\":1}";
		Run.Boot();
		int done = 0;
		// GET and POST both store the raw response body in GETPOSTResults and call back when done;
		// the server answers any path with the current settings.
		GE_Main.instance.GET("http://any.example/x", () => done++);
		Run.Until(() => done == 1);
		Assert.Equal("{\"a\":1}", GE_Main.instance.GETPOSTResults);
		Run.settings = "{\"b\":2}";
		GE_Main.instance.POST("http://any.example/post", new System.Collections.Generic.Dictionary<string, string> { { "k", "v" } }, () => done++);
		Run.Until(() => done == 2);
		Assert.Equal("{\"b\":2}", GE_Main.instance.GETPOSTResults);
	}

	[Fact]
	public void RestoredCarPurchaseUnlocksOnce()
	{
		Run.Boot();
		Assert.False(GE_GameSettings.isCarOwned("coupe"));
		// The restore handler is a private static delegate read by reflection. CAR_COUPE and
		// car_coupe unlock the coupe only once, so the id is matched regardless of case. A failed
		// restore of car_pickup unlocks nothing.
		var restored = (Action<IAP_GENERIC_STATE, string>)typeof(MGIAP).GetField("PurchasesRestored", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		restored(IAP_GENERIC_STATE.succeeded, "CAR_COUPE");
		restored(IAP_GENERIC_STATE.succeeded, "car_coupe");
		restored(IAP_GENERIC_STATE.failed, "car_pickup");
		Assert.True(GE_GameSettings.isCarOwned("coupe"));
		Assert.False(GE_GameSettings.isCarOwned("pickup"));
		Assert.Equal(2, GE_GameSettings.numCarsOwned);
		Assert.True(GE_GameSettings.hasPurchasediAP("car_coupe"));
	}
}
