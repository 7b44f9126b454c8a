/*
 * Stand-in for the social-media plug-in: there is no network to sign in to.
 */
public static class MGSocial
{
	public static bool isInitialized { get; private set; }

	public static void Initialize()
	{
		isInitialized = true;
	}
}
