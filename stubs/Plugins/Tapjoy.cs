// Plain stand-in for the Tapjoy offers plug-in (TapjoyAndroid): offers open nothing and grant
// nothing; each call is written to standard output.
public static class TapjoyAndroid
{
	public static void init(string aAppId, string aSecretKey, bool aDebug)
	{
		System.Console.WriteLine("Tapjoy: init");
	}
	
	public static void setUserId(string aUserId)
	{
	}
	
	public static void setVideoCacheCount(int aCount)
	{
	}
	
	public static void actionComplete(string aActionId)
	{
	}
	
	public static void showOffers()
	{
		System.Console.WriteLine("Tapjoy: offers are not available here");
	}
	
	public static void showFeaturedApp()
	{
	}
}
