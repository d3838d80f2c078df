/*
 * Wraps Unity Analytics behind a static Instance. Instance is set only in Start, so callers
 * running before that see null.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class UnityAnalyticsHandler_CaltaVo : MonoBehaviour {


	public static UnityAnalyticsHandler_CaltaVo Instance;
	void Start ()
	{
		Instance = this;
	}
	public void TrackEvent(string page)
	{
		Analytics.CustomEvent (page);
	}

	/// <summary>
	/// The event name is also used as the only parameter key. For example, page "X" with levelNo 5
	/// sends event X with {X: 5}.
	/// </summary>
	public void TrackEvent(string page,int levelNo)
	{
		Dictionary<string, object> data = new Dictionary<string, object> ();
		data.Add (page, levelNo);
		Analytics.CustomEvent (page, data);
	}
	/// <summary>
	/// Reports the product's id, its localized price and its ISO currency code.
	/// </summary>
	public void TrackPurchase(Product product)
	{
		Analytics.Transaction (product.definition.id, product.metadata.localizedPrice,product.metadata.isoCurrencyCode);
	}

}
