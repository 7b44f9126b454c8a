/*
 * The game's wording, in plain English.
 */
public static class GE_CopyDeck
{
	public const string Version = "Version";
	public const string UpdateReward = "UPDATE REWARD";
	public const string YouReceived = "You received";
	public const string GameUpdated = "GAME UPDATED!";
	public const string UpdateReminder = "UPDATE AVAILABLE";
	public const string ReceiveBonus = "Update to receive a bonus";
	public const string NoThanks = "No thanks";
	
	/// <summary>
	/// Each title names the streak day whose reward it announces, so Day1 is day 2
	/// (dailyRewardDay2). A first day in a row earns nothing.
	/// </summary>
	public const string DailyRewardsDay1Title = "DAY 2";
	public const string DailyRewardsDay1Copy = "Play two days in a row";
	public const string DailyRewardsDay2Title = "DAY 3";
	public const string DailyRewardsDay2Copy = "Play three days in a row";
	public const string DailyRewardsDay3Title = "DAY 4";
	public const string DailyRewardsDay3Copy = "Play four days in a row";
	public const string DailyRewardsDay4Title = "DAY 5";
	public const string DailyRewardsDay4Copy = "Play five days in a row";
	public const string DailyRewardsDay5Title = "DAY 6";
	public const string DailyRewardsDay5Copy = "Play six days in a row";
	
	public const string Mission = "MISSION";
	public const string Reward = "REWARD";
	public const string SkipMission = "SKIP MISSION";
	public const string DistanceBonus = "DISTANCE BONUS";
	public const string Complete = "COMPLETE";
	public const string TrainingComplete = "TRAINING COMPLETE";
	public const string TrainingStage = "TRAINING";
	public const string DragOrSwipe = "DRAG OR SWIPE TO STEER";
	public const string Success = "SUCCESS!";
	/// <summary>
	/// The engine's tutorial counts down from tutorialSeconds, which is 10.
	/// </summary>
	public const string TutorialHint = "Stay on the road for # seconds";
	public const string NewRecord = "NEW RECORD";
	public const string OfflineMode = "OFFLINE MODE: NO COINS";
	
	/// <summary>
	/// Read only through randomCarQuote.
	/// </summary>
	static DataTypes.Quote[] _carQuotes =
	{
		new DataTypes.Quote("Drive it like you stole it.", "Drivers' saying"),
		new DataTypes.Quote("Slow is smooth, smooth is fast.", "Racing saying")
	};
	
	public static DataTypes.Quote randomCarQuote
	{
		// With int arguments, Random.Range leaves out its upper bound, so the index runs from 0 to
		// Length - 1. With two quotes, each is equally likely.
		get { return _carQuotes[UnityEngine.Random.Range(0, _carQuotes.Length)]; }
	}
}
