/*
 * Stand-in for the analytics service: each event is printed.
 */
public static class GE_Analytics
{
	static void send(string inEvent, object inValue)
	{
		System.Console.WriteLine("Analytics " + inEvent + ": " + inValue);
	}

	public static void LogError(string inError) { send("LogError", inError); }
	public static void trackError(string inError) { send("trackError", inError); }
	public static void AcquireCoins(int inCoins, string inSource) { send("AcquireCoins", inCoins + " " + inSource); }
	public static void SpendCoins(int inCoins, string inItem) { send("SpendCoins", inCoins + " " + inItem); }
	public static void Linkout(string inTarget) { send("Linkout", inTarget); }
	public static void MainStart(int inSeconds) { send("MainStart", inSeconds); }
	public static void QuitTutorial(float inSeconds) { send("QuitTutorial", inSeconds); }
}
