// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it: the store lists the products the game
// registers, a purchase fails (unpaid) unless the host has said the next purchase is paid, a paid product gets its
// receipt, and a subscription expires one period after it was bought. The store remembers what was paid, and when,
// in StoreReceipts.txt under the saved-data folder; when the game's store starts online, it hands each owned
// subscription still within its period back to the game, as a store restores purchases.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, Subscription }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
		internal string subscriptionPeriod;
	}

	public class ProductMetadata
	{
		public decimal localizedPrice;
		public string isoCurrencyCode;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool hasReceipt { get; internal set; }
		internal DateTime purchaseDate;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class SubscriptionInfo
	{
		readonly DateTime expireDate;
		internal SubscriptionInfo(DateTime expireDate) { this.expireDate = expireDate; }
		public DateTime getExpireDate() => expireDate;
	}

	/// <summary>Reads a subscription's expiry from its receipt: the purchase date plus the store's period (ISO 8601: P1W, P1M, P1Y).</summary>
	public class SubscriptionManager
	{
		readonly Product product;
		public SubscriptionManager(Product product, string intro_json) { this.product = product; }

		public SubscriptionInfo getSubscriptionInfo()
		{
			string p = product.definition.subscriptionPeriod;
			int n = int.Parse(p.Substring(1, p.Length - 2));
			DateTime d = product.purchaseDate;
			switch (p[p.Length - 1])
			{
				case 'W': return new SubscriptionInfo(d.AddDays(7 * n));
				case 'M': return new SubscriptionInfo(d.AddMonths(n));
				default: return new SubscriptionInfo(d.AddYears(n));
			}
		}
	}

	/// <summary>The store's side of the game's purchases.</summary>
	public class StoreController
	{
		/// <summary>Host side: the next purchase is paid. One purchase consumes it; without it every purchase is declined.</summary>
		public static bool NextPurchasePaid;
		/// <summary>Host side: the store's record, a line a paid purchase: the product id, a tab, the purchase date (round-trip format).</summary>
		public static string ReceiptsPath => Path.Combine(Application.persistentDataPath, "StoreReceipts.txt");

		public const string isoCurrencyCode = "USD";
		public readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
		readonly IStoreListener listener;

		public StoreController(IStoreListener listener) { this.listener = listener; }

		public Product AddProduct(string id, ProductType type, decimal price, string subscriptionPeriod = null)
		{
			var product = new Product
			{
				definition = new ProductDefinition { id = id, type = type, subscriptionPeriod = subscriptionPeriod },
				metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = isoCurrencyCode },
			};
			products[id] = product;
			return product;
		}

		public void InitiatePurchase(string productId)
		{
			var product = products[productId];
			bool paid = NextPurchasePaid;
			NextPurchasePaid = false;
			Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " declined"));
			if (!paid)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.hasReceipt = true;
			product.purchaseDate = DateTime.Now;
			File.AppendAllText(ReceiptsPath, productId + "\t" + product.purchaseDate.ToString("o") + "\n");
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		/// <summary>The store starts. Offline it is not reached; online it hands back each subscription whose last purchase is within its period.</summary>
		public void Initialize()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable || !File.Exists(ReceiptsPath))
				return;
			var lastPurchase = new Dictionary<string, DateTime>();
			foreach (var line in File.ReadAllLines(ReceiptsPath).Where(l => l.Length > 0))
			{
				var parts = line.Split('\t');
				lastPurchase[parts[0]] = DateTime.Parse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			foreach (var paid in lastPurchase)
			{
				var product = products[paid.Key];
				if (product.definition.type != ProductType.Subscription)
					continue;
				product.purchaseDate = paid.Value;
				if (new SubscriptionManager(product, null).getSubscriptionInfo().getExpireDate() <= DateTime.Now)
					continue;
				product.hasReceipt = true;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
