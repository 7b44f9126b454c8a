/*
 * The language the game's text is shown in, taken from the device.
 */
using UnityEngine;

public static class DTranslation
{
	public static SystemLanguage language = SystemLanguage.English;
	
	public static void SetLanguage()
	{
		language = Application.systemLanguage;
	}
}
