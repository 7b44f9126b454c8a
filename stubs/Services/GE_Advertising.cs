/*
 * Stand-in for the ad service: no ads are shown; init only records the ids it was given.
 */
public class GE_Advertising
{
	public static GE_Advertising Instance;

	public string[] appIDs = new string[0];
	public string[] unitIDs = new string[0];

	public void init(string[] inAppIDs, string[] inUnitIDs)
	{
		appIDs = inAppIDs;
		unitIDs = inUnitIDs;
	}
}
