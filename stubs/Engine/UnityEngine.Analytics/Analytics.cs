// Stands in for the engine's analytics service: each event is printed with its parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine ("Analytics " + customEventName + " {" + string.Join (", ", eventData.Select (p => p.Key + ": " + p.Value)) + "}");
		}

		public static void Transaction (string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Console.WriteLine ("Analytics Transaction " + productId + " " + amount + " " + currency);
		}
	}
}
