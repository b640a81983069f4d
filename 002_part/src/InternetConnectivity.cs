/*
 * Reports internet reachability and the device IP through Unity's Application and Network APIs.
 */
using UnityEngine;

public class InternetConnectivity {
	
	// Does this device have an internet connection?
	public static bool IsConnected()
	{
		bool isConnected = false;
		
		Debug.Log(Network.player.ipAddress.ToString());
		
		// Either carrier data or local network reachability counts as connected; anything else
		// returns false.
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			Debug.Log("I Am connected to the internet on iPhone.");
			isConnected = true;
		}
		
		return isConnected;
		
	}
	
	public static string IP()
	{
		return Network.player.ipAddress.ToString();
	}
}
