/*
 * Drives whole runs on the coast track and on the tutorial through the Run helper, checking
 * distance, coins, steering, crashes, records, missions, pausing, replay, sharing and the car
 * shop. Every test boots a fresh game. StartRun taps a track label on the level select to reach
 * the gameplay screen, and the first tap at (360,300) dismisses the mission card and starts
 * driving. Crash pushes the car far sideways so the next frame ends the run. The figures saved
 * through GE_GameSettings and MGLocalStorage are then compared with the engine's own readings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Boot skips the menus, so the track label is already on screen; the type assertion fails
	/// early if the tap did not open gameplay.
	/// </summary>
	static GE_GameEngine StartRun(string track = "COAST 0m")
	{
		Run.Boot();
		Run.Tap(track);
		Assert.IsType<UI_Screen_Gameplay>(Run.screen);
		return GE_GameEngine.instance;
	}

	static void Crash(GE_GameEngine engine)
	{
		// Steering only moves x past 50, so 1000 is far off the road, and the gameover check right
		// after Crash shows that one frame is enough to end the run.
		engine.activeCar.x = 1000;
		Run.Frame();
	}

	[Fact]
	public void RunDrivesSteersAndEndsOffRoadWithSavedFigures()
	{
		GE_GameEngine engine = StartRun();
		Assert.NotNull(Run.text("MISSION 1"));
		Assert.NotNull(Run.text("Drive 400m in one run"));
		// This tap dismisses the mission card and starts driving; the next assertion confirms that
		// the card is hidden.
		Run.Tap(new Vector3(360, 300));
		Assert.Null(Run.text("MISSION 1"));
		Run.Wait(6);
		Assert.True(engine.getPlayerDist() > 300);
		Assert.True(engine.getNumCoinsTotal() > 0);
		// The on-screen counter shows distance divided by ten and rounded: 3456 units display as
		// 346.
		Assert.NotNull(Run.text(Mathf.Round(engine.getPlayerDist() / 10f).ToString("n0")));

		// Pressing at 360 and dragging to 460 with the button held steers right; after one second
		// x must exceed 50, and the release ends the drag.
		Run.Touch(new Vector3(360, 300), true, true, false);
		Run.Touch(new Vector3(460, 300), false, true, false);
		Run.Wait(1);
		Assert.True(engine.activeCar.x > 50);
		Run.Touch(new Vector3(460, 300), false, false, true);

		// Fresh prefs start with no coins, so the saved total must equal the coins counted during
		// the run.
		int coins = engine.getNumCoinsTotal();
		Crash(engine);
		Assert.IsType<UI_Screen_Gameover>(Run.screen);
		// Distance is truncated to an int. For 4567 the record is 4567, the gameover label rounds
		// to 457m, and carData holds integer-divided metres, giving hatch:456.
		int distance = (int)engine.getPlayerDist();
		Assert.Equal(distance, GE_GameSettings.getDistanceRecord(Data.Tracks.coast));
		Assert.Equal(coins, GE_GameSettings.numCoins);
		Assert.NotNull(Run.text("DISTANCE " + Mathf.RoundToInt(distance / 10f) + "m"));
		Assert.Equal("hatch:" + distance / 10, MGLocalStorage.getString("carData", ""));
	}

	[Fact]
	public void SecondRunPastRecordShowsNewRecord()
	{
		GE_GameEngine engine = StartRun();
		// Lowering the record to 50 after the run opens lets three seconds of driving beat it, so
		// NEW RECORD shows mid-run and again on gameover.
		GE_GameSettings.setDistanceRecord(Data.Tracks.coast, 50);
		Run.Tap(new Vector3(360, 300));
		Run.Wait(3);
		Assert.NotNull(Run.text("NEW RECORD"));
		Crash(engine);
		Assert.NotNull(Run.text("NEW RECORD"));
	}

	[Fact]
	public void MissionPassesWhenMetAndOnKeyM()
	{
		GE_GameEngine engine = StartRun();
		// Invincibility keeps the run going, and the loop waits up to 30 seconds (300 steps of
		// 0.1s) for the banner; Mission 1 asks for 400m, which is 4000 units.
		engine.activeCar.invincible = true;
		Run.Tap(new Vector3(360, 300));
		for (int i = 0; i < 300 && Run.text("COMPLETE!") == null; i++)
		{
			Run.Wait(0.1f);
		}
		Assert.True(engine.getPlayerDist() >= 4000);
		Assert.NotNull(Run.text("MISSION 1"));
		Assert.NotNull(Run.text("COMPLETE!"));
		// The stored mission number is already 2 while the card still reads MISSION 1 with
		// COMPLETE!; the banner clears within four seconds and M then shows mission 2.
		Assert.Equal(2, GE_GameSettings.getMissionNum());
		Run.Wait(4);
		Assert.Null(Run.text("COMPLETE!"));
		Run.Key(KeyCode.M);
		Assert.NotNull(Run.text("MISSION 2"));
	}

	[Fact]
	public void SkipMissionAfterFiveAttemptsSpendsCost()
	{
		Run.Boot();
		// With five attempts and 150 coins the skip label is absent when the run is entered from
		// the level select. Restarting through startLevel shows it, and the skip costs 100,
		// leaving 50. The label's two leading spaces matter because text matching is exact.
		GE_GameSettings.currentMissionAttempts = 5;
		GE_GameSettings.numCoins = 150;
		Run.Tap("COAST 0m");
		Assert.Null(Run.text("  SKIP MISSION: 100"));
		GE_Main.instance.startLevel(Data.Tracks.coast);
		Run.Tap("  SKIP MISSION: 100");
		Assert.Equal(50, GE_GameSettings.numCoins);
		Assert.Equal(2, GE_GameSettings.getMissionNum());
		Assert.NotNull(Run.text("MISSION 2"));
	}

	[Fact]
	public void TutorialCountsDownToTrainingCompleteThenMenu()
	{
		// Going off road at x 1000 does not end the tutorial or change its prompt. After 15.5
		// seconds in all, TRAINING COMPLETE shows and the tutorial is marked played; three seconds
		// later the main menu opens.
		GE_GameEngine engine = StartRun("TUTORIAL");
		Run.Wait(1.5f);
		Assert.NotNull(Run.text("TRAINING"));
		Assert.NotNull(Run.text("DRAG OR SWIPE TO STEER"));
		Assert.NotNull(Run.text("Stay on the road for 9 seconds"));
		engine.activeCar.x = 1000;
		Run.Wait(1.5f);
		Assert.NotNull(Run.text("Stay on the road for 9 seconds"));
		Run.Wait(12.5f);
		Assert.NotNull(Run.text("TRAINING COMPLETE"));
		Assert.True(GE_GameSettings.hasPlayedTutorial);
		Run.Wait(3);
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
	}

	[Fact]
	public void BackKeyAndFocusLossPause()
	{
		GE_GameEngine engine = StartRun();
		Run.Tap(new Vector3(360, 300));
		// Escape toggles pause, and a second of paused frames leaves the distance unchanged;
		// losing and regaining focus leaves the game paused rather than resuming it.
		Run.Key(KeyCode.Escape);
		Assert.Equal(GE_GameEngine.eEngineMode.paused, engine.engineMode);
		float distance = engine.getPlayerDist();
		Run.Wait(1);
		Assert.Equal(distance, engine.getPlayerDist());
		Run.Key(KeyCode.Escape);
		Assert.Equal(GE_GameEngine.eEngineMode.game, engine.engineMode);

		PlayerLoop.Broadcast("OnApplicationFocus", false);
		PlayerLoop.Broadcast("OnApplicationFocus", true);
		Assert.Equal(GE_GameEngine.eEngineMode.paused, engine.engineMode);
	}

	[Fact]
	public void ReplayShowsQuoteAndRestartsThenShareAndHome()
	{
		GE_GameEngine engine = StartRun();
		Run.Tap(new Vector3(360, 300));
		Run.Wait(2);
		Crash(engine);
		Run.Tap("REPLAY");
		// Quotes are found by a leading double-quote character: one shows on the mission card
		// after REPLAY and is gone once driving starts.
		System.Predicate<GameObject> isQuote = g => g.GetComponent<Text>()?.text.StartsWith("\"") == true;
		Assert.IsType<UI_Screen_Gameplay>(Run.screen);
		Assert.NotNull(Run.text("MISSION 1"));
		Assert.Contains(PlayerLoop.Objects(), isQuote);
		Run.Tap(new Vector3(360, 300));
		Assert.Null(Run.text("MISSION 1"));
		Assert.DoesNotContain(PlayerLoop.Objects(), isQuote);
		// A counter reading 0 shows that the replay restarts the distance, and one second of
		// driving keeps it under 1000 units.
		Assert.NotNull(Run.text("0"));
		Run.Wait(1);
		Crash(engine);
		Assert.NotNull(Run.text("DISTANCE " + Mathf.RoundToInt(engine.getPlayerDist() / 10f) + "m"));
		Assert.True(engine.getPlayerDist() < 1000);
		Run.Tap("SHARE");
		Assert.IsType<UI_Screen_DidShare>(Run.screen);
		// Tapping (360,640) closes the share confirmation and returns to gameover with a thanks
		// label.
		Run.Tap(new Vector3(360, 640));
		Assert.IsType<UI_Screen_Gameover>(Run.screen);
		Assert.NotNull(Run.text("THANKS FOR SHARING!"));
		Run.Tap("HOME");
		Assert.IsType<UI_Screen_MainMenu>(Run.screen);
	}

	[Fact]
	public void CarSelectBuysWithCoinsAndSelects()
	{
		Run.Boot();
		// With 600 coins, the 500-coin coupe is bought and selected, leaving 100; the 750 pickup
		// is then unaffordable, so the selection stays coupe.
		GE_GameSettings.numCoins = 600;
		GE_Main.instance.GoToCarSelect();
		Run.Tap("COUPE 500");
		Assert.Equal("coupe", GE_GameSettings.selectedCar);
		Assert.Equal(100, GE_GameSettings.numCoins);
		Assert.NotNull(Run.text("COUPE SELECTED"));
		Run.Tap("PICKUP 750");
		Assert.Equal("coupe", GE_GameSettings.selectedCar);
	}
}
