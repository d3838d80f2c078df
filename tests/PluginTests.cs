/*
 * Exercises in-app purchases, restores, subscriptions and rewarded ads through PluginManager and
 * the services built beside it. Each test checks what an action leaves in cash, unlocked car
 * slots, GameData fields, analytics records and device notices. Plugins builds the plugin object
 * and runs frames so the components start. Buy sets whether the store double pays before asking
 * PluginManager to buy. Restores go straight through BridgeManager_Caltavo, with no paid flag set.
 */
using System;
using System.IO;
using System.Linq;
using Device;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PluginTests : GameTest
{
	// The plugin object of the menu scene: PluginManager first, the services beside it.
	static void Plugins()
	{
		// Components are added in array order on one GameObject; the Frames call afterwards lets
		// them start before a test calls into them.
		Host.Build(() =>
		{
			var go = new GameObject("PluginManager");
			foreach (var t in new[] { typeof(PluginManager), typeof(GameDataHandler), typeof(ServerDataHandler), typeof(InappPurchaseHandler),
				typeof(BridgeManager_Caltavo), typeof(UnityAnalyticsHandler_CaltaVo), typeof(LocalNotificationHandler_CaltaVo), typeof(GooglePlayGamesHandler) })
				go.AddComponent(t);
		});
		Frames();
	}

	static void Buy(int product, bool paid = true)
	{
		// The paid flag is set before every purchase because one flag covers one purchase only, as
		// UnpaidGrantsNothingAndPaidCoversOnePurchase shows.
		StoreController.NextPurchasePaid = paid;
		PluginManager.Instance.PurchaseProduct(product, PluginManager.InAppPriceType.Normal);
	}

	static GameData Data => GameDataHandler.Instance.GameData;
	static int[] Cars => RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
	/// <summary>
	/// Json and Date convert through GameData.JsonDateTime in both directions, so tests write dates
	/// in GameData's stored form and read them back.
	/// </summary>
	static string Json(DateTime d) => JsonUtility.ToJson((GameData.JsonDateTime)d);
	static DateTime Date(string json) => JsonUtility.FromJson<GameData.JsonDateTime>(json);
	/// <summary>
	/// Twenty car slots with 1 at the listed indices: Slots(3, 5, 7) opens slots 3, 5 and 7.
	/// </summary>
	static int[] Slots(params int[] unlocked) => Enumerable.Range(0, 20).Select(i => unlocked.Contains(i) ? 1 : 0).ToArray();

	[Fact]
	public void PaidPurchaseShowsPriceAndGrantsThePack()
	{
		Plugins();
		var price = Label();
		PluginManager.Instance.SetProductText(0, price, PluginManager.InAppPriceType.Normal);
		Buy(0);
		Assert.Equal("USD 0.99", price.text);
		Assert.Equal(25000, GamePrefs.GameCash);
		Assert.Equal(("cash_25k", 0.99m, "USD"), UnityEngine.Analytics.Analytics.Transactions.Single());
	}

	[Fact]
	public void UnpaidGrantsNothingAndPaidCoversOnePurchase()
	{
		Plugins();
		// Unpaid purchases of a subscription and a cash pack must leave cars, subscription and
		// cash untouched.
		Buy(40, paid: false);
		Buy(0, paid: false);
		Assert.Equal(new int[20], Cars);
		Assert.False(Data.IsSubscription50Purchased);
		Assert.Equal(0, GamePrefs.GameCash);
		Buy(0);
		// A second purchase right after the paid one, with no new paid flag, adds nothing: cash
		// stays 25000.
		PluginManager.Instance.PurchaseProduct(0, PluginManager.InAppPriceType.Normal);
		Assert.Equal(25000, GamePrefs.GameCash);
	}

	[Theory]
	[InlineData(0, 25000)]
	[InlineData(1, 50000)]
	[InlineData(2, 100000)]
	[InlineData(3, 200000)]
	[InlineData(4, 350000)]
	[InlineData(5, 500000)]
	public void CashPacksAddTheirCash(int product, int cash)
	{
		Plugins();
		GamePrefs.GameCash = 10;
		// Cash packs add to the balance already there: product 1 on 10 cash gives 50010.
		BridgeManager_Caltavo.Instance.RestorePurchases(product);
		Assert.Equal(10 + cash, GamePrefs.GameCash);
	}

	[Theory]
	[InlineData(6, null)]
	[InlineData(7, new[] { 12, 13, 14, 15, 16, 17 })]
	[InlineData(8, new[] { 9, 10, 11 })]
	[InlineData(9, new[] { 6, 7, 8 })]
	[InlineData(10, new[] { 4, 5 })]
	[InlineData(11, new[] { 3 })]
	[InlineData(12, null)]
	public void CarPacksUnlockTheirSlots(int product, int[] slots)
	{
		Plugins();
		BridgeManager_Caltavo.Instance.RestorePurchases(product);
		// Products 6 and 12 open all twenty slots; the other packs open only their listed slots.
		Assert.Equal(slots == null ? Enumerable.Repeat(1, 20).ToArray() : Slots(slots), Cars);
	}

	[Theory]
	[InlineData(39, 1, 0, 7)]
	[InlineData(40, 2, 1, 0)]
	[InlineData(41, 3, 12, 0)]
	public void SubscriptionSavesItsExpiryAndUnlocksCars357(int product, int type, int months, int days)
	{
		Plugins();
		Buy(product);
		Assert.True(Data.IsSubscription50Purchased);
		Assert.Equal(type, Data.SubscriptionType);
		// Products 39, 40 and 41 give types 1, 2 and 3, with expiries 7 days, 1 month and 12
		// months ahead, each checked within a minute.
		DateTime expiry = DateTime.Now.AddMonths(months).AddDays(days);
		Assert.InRange(Date(Data.SubScriptionExpiryDate), expiry.AddMinutes(-1), expiry.AddMinutes(1));
		Assert.Equal(DateTime.Today, Date(Data.lastBenfitGivenDate).Date);
		Assert.Equal(Slots(3, 5, 7), Cars);
		Assert.Single(NativeDevice.Toasts);
		Assert.Single(NativeDevice.Notifications);
	}

	[Fact]
	public void SubscriptionBenefitIsGivenOnceADay()
	{
		Plugins();
		Buy(39);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, new int[20]);
		// A second purchase on the same day keeps type 1, restores no cars and shows no second
		// toast.
		Buy(40);
		Assert.Equal(1, Data.SubscriptionType);
		Assert.Equal(new int[20], Cars);
		Assert.Single(NativeDevice.Toasts);

		// Moving the last benefit back one day lets the next purchase take effect.
		Data.lastBenfitGivenDate = Json(DateTime.Now.AddDays(-1));
		Buy(40);
		Assert.Equal(2, Data.SubscriptionType);
		Assert.Equal(Slots(3, 5, 7), Cars);
		Assert.Equal(2, NativeDevice.Toasts.Count);
	}

	// A weekly subscriber restarts the game a day after the last benefit; GameData comes back from the saved file.
	// Online, the store hands the subscription back while it lasts.
	[Theory]
	[InlineData(NetworkReachability.NotReachable, 3, true, true)]
	[InlineData(NetworkReachability.NotReachable, -1, false, false)]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, 3, true, true)]
	[InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, -1, false, false)]
	public void StartGivesTheDailyBenefitOnceOrRelocksOnExpiry(NetworkReachability network, int expiresInDays, bool carsKept, bool benefit)
	{
		Plugins();
		Buy(39);
		RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, Slots(1, 3, 5, 7));
		DateTime now = DateTime.Now;
		// The receipt line holds the product and its purchase time, tab-separated in round-trip
		// format; a weekly plan starts seven days before its expiry.
		File.WriteAllText(StoreController.ReceiptsPath, "subscription_weekly\t" + now.AddDays(expiresInDays - 7).ToString("o"));
		string expiry = Data.SubScriptionExpiryDate = Json(now.AddDays(expiresInDays));
		string lastBenefit = Data.lastBenfitGivenDate = Json(now.AddDays(-1));

		// Restart drops the in-memory state, so GameData must come back from its saved file.
		Restart();
		Host.Reachability = network;
		Plugins();

		Assert.True(Data.IsSubscription50Purchased);
		Assert.Equal(1, Data.SubscriptionType);
		Assert.Equal(expiry, Data.SubScriptionExpiryDate);
		// With three days left, cars 3, 5 and 7 stay and today's benefit is given; one day past
		// expiry relocks them, leaving only slot 1, with no benefit. Both results hold on either
		// network.
		Assert.Equal(carsKept ? Slots(1, 3, 5, 7) : Slots(1), Cars);
		Assert.Equal(benefit ? DateTime.Today : Date(lastBenefit).Date, Date(Data.lastBenfitGivenDate).Date);
		Assert.Equal(benefit ? 1 : 0, NativeDevice.Toasts.Count);
	}

	[Theory]
	[InlineData(RewardType_CaltaVo.FreeCash, 250)]
	[InlineData(RewardType_CaltaVo.Revive, 0)]
	[InlineData(RewardType_CaltaVo.DoubleReward, 0)]
	public void WatchedRewardedVideoPaysItsReward(RewardType_CaltaVo reward, int cash)
	{
		Plugins();
		// Time scale is zeroed first, so the later check that the ad restores it to 1 is
		// meaningful.
		Time.timeScale = 0;
		PluginManager.Instance.ShowRewardedVideoAd(0, reward);
		Assert.Equal(cash, GamePrefs.GameCash);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("rewardedVideo", UnityEngine.Monetization.Monetization.Shown.Single());
	}
}
