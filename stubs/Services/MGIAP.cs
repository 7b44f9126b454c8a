/*
 * Stand-in for the billing service: it always answers unpaid, so no purchase is ever restored.
 */
public enum IAP_GENERIC_STATE
{
	failed,
	deferred,
	succeeded
}

public static class MGIAP
{
	/// <summary>Raised for each restored purchase; the stand-in never raises it.</summary>
	public static event System.Action<IAP_GENERIC_STATE, string> PurchasesRestored;

	public static bool isInitialized { get; private set; }

	public static void BailInit()
	{
		isInitialized = true;
		System.Console.WriteLine("MGIAP: no store; nothing to restore");
	}
}
