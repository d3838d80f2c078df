// Stand-in for Unity Analytics, UnityEngine.Analytics: custom events and transactions are recorded so they can be read back.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static readonly List<(string name, IDictionary<string, object> data)> Events = new List<(string, IDictionary<string, object>)>();
		public static readonly List<(string productId, decimal amount, string currency)> Transactions = new List<(string, decimal, string)>();

		public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add((customEventName, eventData));
			Debug.Log("Analytics event: " + customEventName);
			// Always Ok in this stub, which also records the event; Unity's can return failures,
			// such as when analytics is disabled.
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			Transactions.Add((productId, amount, currency));
			Debug.Log("Analytics transaction: " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}
	}
}
