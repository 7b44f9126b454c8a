/*
 * Stand-in for the game-services sign-in and achievements: it records and prints each
 * achievement set.
 */
using System.Collections.Generic;

public enum DAchievement
{
	play_week
}

public static class MGGameServices
{
	public static HashSet<DAchievement> achieved = new HashSet<DAchievement>();

	public static void SetAchievement(DAchievement achievement, bool unlocked)
	{
		if (unlocked)
		{
			achieved.Add(achievement);
		}
		System.Console.WriteLine("Achievement " + achievement + ": " + unlocked);
	}
}
