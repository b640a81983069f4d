// Plain stand-in for the in-app billing plug-in (IABAndroid, IABAndroidManager). Billing is
// reported supported on the frame after init, as the store answers later; but nothing is ever paid:
// every purchase ends in purchaseFailedEvent. Only a test's own call to raisePurchaseSucceeded
// raises purchaseSucceededEvent.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string aPublicKey)
	{
		new GameObject("IABAndroidManager").AddComponent<IABAndroidManager>();
	}
	
	public static void purchaseProduct(string aProductId)
	{
		Console.WriteLine("Billing: " + aProductId + " not paid");
		IABAndroidManager.raisePurchaseFailed(aProductId, "not paid");
	}
}

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseCancelledEvent;
	public static event Action<string, string> purchaseFailedEvent;
	
	void Start()
	{
		if(billingSupportedEvent != null)
			billingSupportedEvent(true);
		Destroy(gameObject);
	}
	
	internal static void raisePurchaseFailed(string aProductId, string aReason)
	{
		if(purchaseFailedEvent != null)
			purchaseFailedEvent(aProductId, aReason);
	}
	
	/// <summary>
	/// For tests only: a purchase that the store has paid.
	/// </summary>
	public static void raisePurchaseSucceeded(string aProductId, string aPayload)
	{
		if(purchaseSucceededEvent != null)
			purchaseSucceededEvent(aProductId, aPayload);
	}
}
