// Stands in for the in-app billing plug-in. The store answers unpaid: a purchase fails unless a
// test's own call sets paid. The result is raised as purchaseSucceededEvent (with the sku) or
// purchaseFailedEvent (with the reason), where a purchase handler listens.
using System;

public static class GoogleIAB
{
	/// <summary>Set only by a test's own call.</summary>
	public static bool paid;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	/// <summary>Host: a new run of the game has no listeners.</summary>
	internal static void Reset () { purchaseSucceededEvent = null; purchaseFailedEvent = null; }

	public static void init (string publicKey) { Console.WriteLine ("GoogleIAB init"); }

	public static void consumeProduct (string sku) { Console.WriteLine ("GoogleIAB consume " + sku); }

	public static void purchaseProduct (string sku)
	{
		Console.WriteLine ("GoogleIAB purchase " + sku + (paid ? ": paid" : ": unpaid"));
		if (paid) {
			if (purchaseSucceededEvent != null) purchaseSucceededEvent (sku);
		} else if (purchaseFailedEvent != null) {
			purchaseFailedEvent ("unpaid");
		}
	}
}
