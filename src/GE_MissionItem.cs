/*
 * One mission of the numbered series: odd missions ask for a distance in one run, even ones for
 * coins in one run, each a little more than the last. The reward grows with the number.
 */
public class GE_MissionItem
{
	public const int numMissions = 50;
	
	public int missionNum;
	public bool isDistance;
	public int target;
	
	public GE_MissionItem(int inNum)
	{
		missionNum = inNum;
		isDistance = inNum % 2 == 1;
		target = isDistance ? 250 + 150 * inNum : 5 + 3 * inNum;
	}
	
	public string getDescription()
	{
		return isDistance ? "Drive " + target + "m in one run" : "Collect " + target + " coins in one run";
	}
	
	public int getReward()
	{
		return GE_GameSettings.missionRewardBase + GE_GameSettings.missionRewardInc * (missionNum - 1);
	}
	
	public bool isComplete(int inDistance, int inCoins)
	{
		return (isDistance ? inDistance : inCoins) >= target;
	}
}
