/*
 * Checks the date again when the game regains focus, so a new day's check-in is counted.
 */
public class GE_Timer
{
	public static readonly GE_Timer instance = new GE_Timer();
	
	public void recheck()
	{
		GE_GameSettings.updateDailyRewardsCheckin();
	}
}
