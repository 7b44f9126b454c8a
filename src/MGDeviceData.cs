/*
 * Device facts read at start: a screen less tall than 3:2 is taken as a tablet.
 */
using UnityEngine;

public static class MGDeviceData
{
	public static bool isTablet;
	
	public static void init()
	{
		isTablet = (float)Screen.height / Screen.width < 1.5f;
	}
}
