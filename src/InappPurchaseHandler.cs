/*
 * Registers each store id with a StoreController as a consumable or, from FirstSubscription on, as
 * a subscription with its period, then hands each paid purchase to PluginManager by its position
 * in InAppProducts. Start initializes the store and, when online, ends a bought subscription whose
 * saved expiry has passed. ProcessPurchase records subscription details by id before reporting
 * success, and completes every purchase it is given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InappPurchaseHandler : MonoBehaviour, IStoreListener
{
	public static InappPurchaseHandler Instance;

	/// <summary>
	/// Store ids in the order of BridgeManager_Caltavo.RestorePurchases: 0-5 cash packs, 6-12 car packs, 13-14 timed
	/// cars, 15-16 wheels, 17-18 spoilers, 19-38 wraps (car 1 to 20), 39-41 weekly, monthly and yearly subscriptions.
	/// </summary>
	public string[] InAppProducts =
	{
		"cash_25k", "cash_50k", "cash_100k", "cash_200k", "cash_350k", "cash_500k",
		"all_cars", "purple_pack", "blue_pack", "green_pack", "yellow_pack", "orange_pack", "redeemed_cars",
		"timed_car_1", "timed_car_2", "wheel_1", "wheel_2", "spoiler_1", "spoiler_2",
		"wrap_car_1", "wrap_car_2", "wrap_car_3", "wrap_car_4", "wrap_car_5", "wrap_car_6", "wrap_car_7", "wrap_car_8", "wrap_car_9", "wrap_car_10",
		"wrap_car_11", "wrap_car_12", "wrap_car_13", "wrap_car_14", "wrap_car_15", "wrap_car_16", "wrap_car_17", "wrap_car_18", "wrap_car_19", "wrap_car_20",
		"subscription_weekly", "subscription_monthly", "subscription_yearly"
	};

	/// <summary>
	/// The store listing's prices, one per InAppProducts entry.
	/// </summary>
	public float[] InAppPrices =
	{
		0.99f, 1.99f, 2.99f, 4.99f, 7.99f, 9.99f,
		19.99f, 9.99f, 6.99f, 4.99f, 3.99f, 1.99f, 14.99f,
		1.99f, 2.99f, 0.99f, 0.99f, 0.99f, 0.99f,
		0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f,
		0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f, 0.99f,
		1.99f, 4.99f, 29.99f
	};

	/// <summary>
	/// Splits consumables from subscriptions: entry i from here on takes SubscriptionPeriods[i -
	/// 39], so entry 40, "subscription_monthly", gets "P1M". InAppProducts, InAppPrices and the
	/// three periods must stay aligned.
	/// </summary>
	public const int FirstSubscription = 39;
	public string[] SubscriptionPeriods = { "P1W", "P1M", "P1Y" };

	public Dictionary<string, Product> products;
	public Dictionary<string, SubscriptionInfo> subscriptions = new Dictionary<string, SubscriptionInfo>();

	StoreController storeController;

	private void Awake()
	{
		Instance = this;
		storeController = new StoreController(this);
		for (int i = 0; i < InAppProducts.Length; i++)
		{
			if (i < FirstSubscription)
			{
				storeController.AddProduct(InAppProducts[i], ProductType.Consumable, (decimal)InAppPrices[i]);
			}
			else
			{
				storeController.AddProduct(InAppProducts[i], ProductType.Subscription, (decimal)InAppPrices[i], SubscriptionPeriods[i - FirstSubscription]);
			}
		}
		// Read only after every AddProduct call; SetProductText looks prices up here by store id.
		products = storeController.products;
	}

	/// <summary>
	/// The store starts once every plugin is awake, restoring the subscriptions it still holds. Online, a bought
	/// subscription whose saved expiry has passed ends here, as Give_OfflineSubscriptionBenifit ends it offline.
	/// </summary>
	private void Start()
	{
		storeController.Initialize();
		GameData data = GameDataHandler.Instance.GameData;
		// The expiry string is only parsed when online and a subscription was bought; CompareTo at
		// or below zero means the expiry is now or earlier.
		if (PluginManager.Instance.isInternetAvailable && data.IsSubscription50Purchased
			&& ((DateTime)JsonUtility.FromJson<GameData.JsonDateTime>(data.SubScriptionExpiryDate)).CompareTo(PluginManager.Instance.CurrentDateTime) <= 0)
		{
			BridgeManager_Caltavo.Instance.OnSubscriptionExpire();
		}
	}

	public void BuyProduct(int productIndex)
	{
		storeController.InitiatePurchase(InAppProducts[productIndex]);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Product product = e.purchasedProduct;
		if (product.definition.type == ProductType.Subscription)
		{
			// Keyed by store id, so buying the same subscription again replaces its earlier
			// details.
			subscriptions[product.definition.id] = new SubscriptionManager(product, null).getSubscriptionInfo();
		}
		// Saving happens inside OnPurchaseSuccess, before Complete is returned to the store.
		PluginManager.Instance.OnPurchaseSuccess(Array.IndexOf(InAppProducts, product.definition.id), product);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		// A failure is only printed; no reward is given and no saved data changes.
		print("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
