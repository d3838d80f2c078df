using System;
using Device;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PluginManager : MonoBehaviour
{
	public static PluginManager Instance;

	public enum InAppPriceType
	{
		Normal
	}

	/// <summary>
	/// What the rewarded video that is playing pays for; BridgeManager_Caltavo reads it when the video ends.
	/// </summary>
	public RewardType_CaltaVo RewardPlacement;

	public string RewardedVideoPlacement = "rewardedVideo";
	public string InterstitialPlacement = "video";
	public string ShareText = "Race with me! Can you beat my time?";

	public DateTime CurrentDateTime
	{
		get { return DateTime.Now; }
	}

	public bool isInternetAvailable
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	private void Awake()
	{
		// Kept across scenes: a copy in a scene loaded again removes itself before the plugin components beside
		// it wake, so every Instance keeps pointing at the first set.
		if (Instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		BridgeManager_Caltavo.Instance.Give_OfflineSubscriptionBenifit();
	}

	/// <summary>
	/// productIndex is the index BridgeManager_Caltavo.RestorePurchases switches on and the position of the store
	/// id in InappPurchaseHandler.InAppProducts.
	/// </summary>
	public void SetProductText(int productIndex, Text text, InAppPriceType priceType)
	{
		Product product = InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[productIndex]];
		text.text = product.metadata.isoCurrencyCode + " " + product.metadata.localizedPrice;
	}

	public void PurchaseProduct(int productIndex, InAppPriceType priceType)
	{
		InappPurchaseHandler.Instance.BuyProduct(productIndex);
	}

	/// <summary>
	/// Called by InappPurchaseHandler once the store says the product is paid.
	/// </summary>
	public void OnPurchaseSuccess(int productIndex, Product product)
	{
		BridgeManager_Caltavo.Instance.RestorePurchases(productIndex);
		GameDataHandler.Instance.Save();
		if (UnityAnalyticsHandler_CaltaVo.Instance)
		{
			UnityAnalyticsHandler_CaltaVo.Instance.TrackPurchase(product);
		}
	}

	public void ShowRewardedVideoAd(int adIndex, RewardType_CaltaVo rewardType)
	{
		RewardPlacement = rewardType;
		Monetization.GetPlacementContent(RewardedVideoPlacement).Show(result =>
		{
			if (result == ShowResult.Finished)
			{
				BridgeManager_Caltavo.Instance.MainThreadOnRewardedFinished();
			}
		});
	}

	public void ShowLevelFailedInterstitialAd()
	{
		Monetization.GetPlacementContent(InterstitialPlacement).Show();
	}

	public void ShowLevelCompletedInterstitialAd()
	{
		Monetization.GetPlacementContent(InterstitialPlacement).Show();
	}

	public void SetReachedPage(AnalyticsHandler_CaltaVo.Page page)
	{
		if (!UnityAnalyticsHandler_CaltaVo.Instance)
		{
			return;
		}
		if (page == AnalyticsHandler_CaltaVo.Page.Level_Completed)
		{
			UnityAnalyticsHandler_CaltaVo.Instance.TrackEvent(page.ToString(), GameController.currentLevel);
		}
		else
		{
			UnityAnalyticsHandler_CaltaVo.Instance.TrackEvent(page.ToString());
		}
	}

	public void ShowAcheivments()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public void GoogleSignIn()
	{
		Social.localUser.Authenticate(BridgeManager_Caltavo.Instance.OnSignInEvent);
	}

	public void NativeShare(NativeShare shareType)
	{
		NativeDevice.Share(ShareText);
	}

	public void ShowRatePopUp(int level)
	{
		NativeDevice.ShowRatingDialog();
	}

	public void ShowToast(string message)
	{
		NativeDevice.ShowToast(message);
	}
}
