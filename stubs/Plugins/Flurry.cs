// Plain stand-in for the Flurry analytics plug-in (FlurryAndroid, FlurryBinding): each session
// start and event is written to standard output instead of being sent.
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static void onStartSession(string aApiKey)
	{
		System.Console.WriteLine("Flurry: session started");
	}
	
	public static void logEvent(string aEventName, bool aTimed)
	{
		System.Console.WriteLine("Flurry: " + aEventName);
	}
	
	public static void logEvent(string aEventName, Dictionary<string, string> aParameters, bool aTimed)
	{
		string parameters = "";
		foreach(KeyValuePair<string, string> pair in aParameters)
			parameters += " " + pair.Key + "=" + pair.Value;
		System.Console.WriteLine("Flurry: " + aEventName + parameters);
	}
}

public static class FlurryBinding
{
	public static void startSession(string aApiKey)
	{
		System.Console.WriteLine("Flurry: session started");
	}
}
