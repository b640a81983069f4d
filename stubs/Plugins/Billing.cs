// Plain stand-in for the in-app billing plug-in (IABAndroid, IABAndroidManager). Billing is
// reported supported, but nothing is ever paid: every purchase ends in purchaseFailedEvent. Only a
// test's own call to raisePurchaseSucceeded raises purchaseSucceededEvent.
using System;

public static class IABAndroid
{
	public static void init(string aPublicKey)
	{
		IABAndroidManager.raiseBillingSupported(true);
	}
	
	public static void purchaseProduct(string aProductId)
	{
		Console.WriteLine("Billing: " + aProductId + " not paid");
		IABAndroidManager.raisePurchaseFailed(aProductId, "not paid");
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseCancelledEvent;
	public static event Action<string, string> purchaseFailedEvent;
	
	internal static void raiseBillingSupported(bool aSupported)
	{
		if(billingSupportedEvent != null)
			billingSupportedEvent(aSupported);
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
