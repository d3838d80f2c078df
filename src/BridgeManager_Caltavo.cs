/*
 * Applies the effects of finished store purchases, subscription benefits and rewarded-video
 * completions to saved game state, and receives share and sign-in callbacks. RestorePurchases
 * turns a product index into one effect: cash is added to GamePrefs.GameCash, slots of the int
 * array stored under GamePrefs.totalCarsUnlocked are set through a read-modify-write with
 * RCC_PlayerPrefsX, or carSelectionHandler.mee is told that a car, wheel, spoiler or wrap was
 * unlocked. Subscription indices record a flag, an expiry date and a type in
 * GameDataHandler.Instance.GameData, then grant the daily benefit and the subscription cars.
 * Give_OfflineSubscriptionBenifit repeats the daily benefit while offline, or resets the
 * subscription cars to 0 once the stored expiry has passed. Dates are kept as JSON strings of
 * GameData.JsonDateTime and compared with PluginManager.Instance.CurrentDateTime.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class BridgeManager_Caltavo : MonoBehaviour
{
	/// <summary>
	/// Static handle that other code uses to reach this component; Awake assigns it.
	/// </summary>
	public static BridgeManager_Caltavo Instance;

	/// <summary>
	/// Scratch copy of the stored unlock array that the pack cases share; edits reach storage only
	/// through the SetIntArray call that ends each case.
	/// </summary>
	int[] carsUnlockedTemp;

	/// <summary>
	/// These match the literal values 1, 2 and 3 that RestorePurchases writes to SubscriptionType
	/// and that the subscription switches test.
	/// </summary>
	public const int Weekly = 1;
	public const int Monthly = 2;
	public const int Yearly = 3;

	private void Awake()
	{
		// The last BridgeManager_Caltavo to run Awake becomes Instance; an earlier one is
		// overwritten without a check.
		Instance = this;
	}

	/// <summary>
	/// Maps a purchase index to its effect; any index outside 0 to 41 matches no case and changes
	/// nothing. For 39 to 41 the same index is also used as a position in
	/// InappPurchaseHandler.Instance.InAppProducts, so those indices must line up with that list's
	/// order.
	/// </summary>
	public void RestorePurchases(int index)
	{
		switch (index)
		{
			// 25k
			case 0:
				GamePrefs.GameCash += 25000;
				break;

			// 50k
			case 1:
				GamePrefs.GameCash += 50000;
				break;

			// 100k
			case 2:
				GamePrefs.GameCash += 100000;
				break;

			// 200k
			case 3:
				GamePrefs.GameCash += 200000;
				break;

			// 350k
			case 4:
				GamePrefs.GameCash += 350000;
				break;

			// 500k
			case 5:
				GamePrefs.GameCash += 500000;
				break;

			// All cars are unlocked
			case 6:
				// Every slot is set to 1, so the number of cars unlocked is the length of the
				// saved array; an empty saved array leaves nothing to change.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);

				// The bound i <= Length - 1 is the same as i < Length, so it visits indices 0
				// through Length - 1.
				for (int i = 0; i <= carsUnlockedTemp.Length - 1; i++)
				{
					carsUnlockedTemp[i] = 1;
				}
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);

				break;

			// Purple pack 
			case 7:
				// The slots are written by fixed index, so the saved array must have at least 18
				// entries; a shorter one throws IndexOutOfRangeException before SetIntArray runs,
				// and nothing is saved.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
				carsUnlockedTemp[12] = 1;
				carsUnlockedTemp[13] = 1;
				carsUnlockedTemp[14] = 1;
				carsUnlockedTemp[15] = 1;
				carsUnlockedTemp[16] = 1;
				carsUnlockedTemp[17] = 1;
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);
				break;
			// Blue pack
			case 8:
				// Needs a saved array of at least 12 entries for slots 9 to 11.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
				carsUnlockedTemp[9] = 1;
				carsUnlockedTemp[10] = 1;
				carsUnlockedTemp[11] = 1;
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);
				break;
			// Green Pack
			case 9:
				// Needs a saved array of at least 9 entries for slots 6 to 8.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
				carsUnlockedTemp[6] = 1;
				carsUnlockedTemp[7] = 1;
				carsUnlockedTemp[8] = 1;
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);
				break;
			// Yellow Pack
			case 10:
				// Needs a saved array of at least 6 entries for slots 4 and 5.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
				carsUnlockedTemp[4] = 1;
				carsUnlockedTemp[5] = 1;
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);
				break;
			// Orange Pack
			case 11:
				// Slot 3 needs at least 4 entries, and SubscriptionCarsStatus also writes this
				// slot.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
				carsUnlockedTemp[3] = 1;
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);
				break;
			// redeemed cars
			case 12:
				// Has the same effect as case 6: every slot of the saved array is set to 1.
				carsUnlockedTemp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);

				// Now we are unlocking all the cars
				for (int i = 0; i <= carsUnlockedTemp.Length - 1; i++)
				{
					carsUnlockedTemp[i] = 1;
				}
				RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlockedTemp);

				break;

			// InApp car purchase
			case 13:
				// The Unity object check treats a missing or destroyed handler as false, so when
				// no car selection handler exists this method records nothing for cases 13 to 38.
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.InAppCarsPurchaseSuccess();
				}
				break;
			// Cases 13 and 14 make the same call, as do 15 and 16 and 17 and 18.
			case 14:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.InAppCarsPurchaseSuccess();
				}
				break;
			case 15:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.WheelUnlockedSucessfully();
				}
				break;
			case 16:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.WheelUnlockedSucessfully();
				}
				break;
			case 17:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.SpoilerUnlockedSucessfully();
				}
				break;
			case 18:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.SpoilerUnlockedSucessfully();
				}
				break;
			// Wrap
			case 19:
				if (carSelectionHandler.mee)
				{
					// The wrap is looked up by displayedCar, so the unlock goes to the wrap UI of
					// the car on screen, whichever of cases 19 to 38 arrived. If that object has
					// no CarWrapStatus component, GetComponent returns null and the call throws.
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 20:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 21:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 22:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 23:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 24:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 25:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 26:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 27:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 28:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 29:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 30:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 31:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 32:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 33:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 34:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 35:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 36:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 37:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			case 38:
				if (carSelectionHandler.mee)
				{
					carSelectionHandler.mee.playerCarWraps_UI[carSelectionHandler.mee.displayedCar].GetComponent<CarWrapStatus>().WrapUnlockedSucessfully();
				}
				break;
			// Subscription
			case 39:
			// Cases 39, 40 and 41 share the code below, and the inner switch on the same index
			// picks the plan.
			case 40:
			case 41:
                // Subscription purchased
                GameDataHandler.Instance.GameData.IsSubscription50Purchased = true;
                // Saving the expiry date
                if (InappPurchaseHandler.Instance && InappPurchaseHandler.Instance.subscriptions.Count > 0)
                {
                    // The expiry date is stored only when a purchase handler exists and has at
                    // least one subscription; otherwise SubScriptionExpiryDate keeps its earlier
                    // value. The subscription is found by the product id at InAppProducts[index].
                    GameDataHandler.Instance.GameData.SubScriptionExpiryDate = UnityEngine.JsonUtility.ToJson((GameData.JsonDateTime)InappPurchaseHandler.Instance.subscriptions[InappPurchaseHandler.Instance.InAppProducts[index]].getExpireDate());
                }

                // Checking whether the benfit is already given today for the subscription.
                // If the benfit is not already given today then give the benfit first.
                if (GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty)
                    || (!GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty) &&
                    ((DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate)).Day != PluginManager.Instance.CurrentDateTime.Day))
                {
                    // The benefit is granted when no date was ever saved, or when the saved date's
                    // day of month differs from today's. Only Day is compared: a benefit last
                    // given on the 5th of one month is refused on the 5th of the next month and
                    // granted on the 6th.
                    switch (index)
                    {
                        // Weekly subscription purchased
                        case 39:
                            // SubscriptionType is set only inside the daily-benefit branch, so a
                            // purchase that arrives after the benefit was already given today sets
                            // the flag and expiry but leaves the type as it was.
                            GameDataHandler.Instance.GameData.SubscriptionType = 1;
                            WeeklyBenfit();
                            break;
                        // Monthly subscription purchased
                        case 40:
                            GameDataHandler.Instance.GameData.SubscriptionType = 2;
                            MonthlyBenfit();
                            break;
                        // Yearly Subscription purchased
                        case 41:
                            GameDataHandler.Instance.GameData.SubscriptionType = 3;
                            YearlyBenfit();
                            break;
                    }
                }

                break;
		}
	}

    /// <summary>
    /// For types 1, 2 and 3 this sets car slots 3, 5 and 7 to 0, and any other value, such as 0,
    /// changes nothing. IsSubscription50Purchased and SubscriptionType are left as they are, so
    /// later offline checks can reach this method again.
    /// </summary>
    public void OnSubscriptionExpire()
    {
        switch (GameDataHandler.Instance.GameData.SubscriptionType)
        {
            // Weekly Subscription
            case 1:
                SubscriptionCarsStatus(0);
                break;
            // Monthly Subscription
            case 2:
                SubscriptionCarsStatus(0);
                break;
            // Yearly Subscription
            case 3:
                SubscriptionCarsStatus(0);
                break;
        }
    }

    /// <summary>
    /// Clears NoadsPurchased when the product at InAppProducts[0] has no receipt; with no purchase
    /// handler, the flag is left unchanged.
    /// </summary>
    private void RemoveAdsFree()
    {
        if (InappPurchaseHandler.Instance && InappPurchaseHandler.Instance.products[InappPurchaseHandler.Instance.InAppProducts[0]].hasReceipt.Equals(false))
        {
            GameDataHandler.Instance.GameData.NoadsPurchased = false;
        }
    }

    /// <summary>
    /// Acts only when PluginManager reports no internet and a subscription flag is set; when online
    /// it does nothing.
    /// </summary>
    public void Give_OfflineSubscriptionBenifit()
    {
        if(!PluginManager.Instance.isInternetAvailable)
        {
            // Subscription should give offline benfits if he is offline
            if (GameDataHandler.Instance.GameData.IsSubscription50Purchased)
            {
                // For each plan the saved expiry is parsed from JSON and must compare later than
                // now (CompareTo > 0) for the benefit path. An expiry equal to now counts as
                // passed and expires the plan. The daily benefit then needs the saved benefit
                // date's day of month to differ from today's, as in RestorePurchases.
                switch (GameDataHandler.Instance.GameData.SubscriptionType)
                {
                    // Weekly Subscription
                    case 1:
                        // Checking whether the expiry date is exceeded or not
                        if (((DateTime)(UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))).CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                        {
                            // Checking whether the daily benifit is already given today or not
                            if ((((DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate)).Day != PluginManager.Instance.CurrentDateTime.Day))
                            {
                                // Giving daily benfit
                                Weekly_Subscription_DailyBenifit();
                            }
                        }
                        else
                        {
                            // Expiring the subscription
                            OnSubscriptionExpire();
                        }
                        // An expired weekly plan calls OnSubscriptionExpire; unexpired ones may
                        // give the daily benefit, which updates lastBenfitGivenDate.
                        break;
                    // Monthly Subscription
                    case 2:
                        // Checking whether the expiry date is exceeded or not
                        if (((DateTime)(UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))).CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                        {
                            // Checking whether the daily benifit is already given today or not
                            if ((((DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate)).Day != PluginManager.Instance.CurrentDateTime.Day))
                            {
                                // Giving daily benfit
                                Monthly_Subscription_DailyBenifit();
                            }
                        }
                        else
                        {
                            // Expiring the subscription
                            OnSubscriptionExpire();
                        }
                        break;
                    // Yearly Subscription
                    case 3:
                        // Checking whether the expiry date is exceeded or not
                        if (((DateTime)(UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.SubScriptionExpiryDate))).CompareTo(PluginManager.Instance.CurrentDateTime) > 0)
                        {
                            // Checking whether the daily benifit is already given today or not
                            if ((((DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate)).Day != PluginManager.Instance.CurrentDateTime.Day))
                            {
                                // Giving daily benfit
                                Yearly_Subscription_DailyBenifit();
                            }
                        }
                        else
                        {
                            // Expiring the subscription
                            OnSubscriptionExpire();
                        }
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Grants the daily part first, which saves today's date, and then unlocks the subscription
    /// cars.
    /// </summary>
    public void WeeklyBenfit()
    {
        Weekly_Subscription_DailyBenifit();
        Weekly_Subscription_Benfit();
    }

    /// <summary>
    /// Saves today's date as the last benefit date, shows a toast and schedules a reward reminder.
    /// Because the saved date is what RestorePurchases and Give_OfflineSubscriptionBenifit compare
    /// against, calling this blocks another daily benefit until the day of month changes.
    /// </summary>
    public void Weekly_Subscription_DailyBenifit()
    {
        int differenceDay = 0;
        // Finding the difference between todays date and the last benifit given date
        if (!GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty))
        {
            DateTime dateresult = (DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate);
            // TimeSpan.Days truncates the whole span toward zero: 36 hours gives 1 and 20 hours
            // gives 0.
            differenceDay = (PluginManager.Instance.CurrentDateTime - dateresult).Days;
        }
        else
        {
            // An empty saved date, meaning no benefit given yet, counts as a gap of one day.
            differenceDay = 1;
        }

        // Saving the today's date
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = UnityEngine.JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        // Giving toast message to the player to let him know that the daily benfit was given
        PluginManager.Instance.ShowToast("Subcription Benifit Given Successfully");

        // Setting up the local notification
        if(LocalNotificationHandler_CaltaVo.Instance)
        {
            // The reminder is scheduled only when a notification handler exists; without one the
            // benefit is still recorded.
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(LocalNotificationType_CaltaVo.ObtainReward, "Hey!! Collect your subscription rewards for the day ...");
        }
    }

    /// <summary>
    /// Every plan unlocks the same slots, so the weekly, monthly and yearly versions have identical
    /// effects.
    /// </summary>
    public void Weekly_Subscription_Benfit()
    {
        SubscriptionCarsStatus(1);
    }

    public void Monthly_Subscription_Benfit()
    {
        SubscriptionCarsStatus(1);
    }

    public void Yearly_Subscription_Benfit()
    {
        SubscriptionCarsStatus(1);
    }

    /// <summary>
    /// Writes status into slots 3, 5 and 7 of the saved unlock array, so the array needs at least 8
    /// entries or it throws before saving. RestorePurchases cases 11, 10 and 9 also set these
    /// slots, so status 0 clears them whichever path set them.
    /// </summary>
    private void SubscriptionCarsStatus(int status)
    {
        int[] carsUnlocked = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);
        carsUnlocked[3] = status;
        carsUnlocked[5] = status;
        carsUnlocked[7] = status;
        RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalCarsUnlocked, carsUnlocked);
    }

    /// <summary>
    /// Same order as WeeklyBenfit: date and toast first, then car slots 3, 5 and 7 set to 1.
    /// </summary>
    public void MonthlyBenfit()
    {
        Monthly_Subscription_DailyBenifit();
        Monthly_Subscription_Benfit();
    }

    /// <summary>
    /// Does the same work as Weekly_Subscription_DailyBenifit: saves today's date, shows the toast
    /// and schedules the reminder.
    /// </summary>
    public void Monthly_Subscription_DailyBenifit()
    {
        int differenceDay = 0;
        // Finding the difference between todays date and the last benifit given date
        if (!GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty))
        {
            DateTime dateresult = (DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate);
            differenceDay = (PluginManager.Instance.CurrentDateTime - dateresult).Days;
        }
        else
        {
            differenceDay = 1;
        }

        // Saving the today's date
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = UnityEngine.JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        // Giving toast message to the player to let him know that the daily benfit was given
        PluginManager.Instance.ShowToast("Subcription Benifit Given Successfully");

        // Setting up the local notification
        if (LocalNotificationHandler_CaltaVo.Instance)
        {
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(LocalNotificationType_CaltaVo.ObtainReward, "Hey!! Collect your subscription rewards for the day ...");
        }
    }

    /// <summary>
    /// Same order as WeeklyBenfit, for the yearly plan.
    /// </summary>
    public void YearlyBenfit()
    {
        Yearly_Subscription_DailyBenifit();
        Yearly_Subscription_Benfit();
    }

    /// <summary>
    /// Does the same work as the weekly and monthly daily benefits; only the toast text differs.
    /// </summary>
    public void Yearly_Subscription_DailyBenifit()
    {
        int differenceDay = 0;
        // Finding the difference between todays date and the last benifit given date
        if (!GameDataHandler.Instance.GameData.lastBenfitGivenDate.Equals(string.Empty))
        {
            DateTime dateresult = (DateTime)UnityEngine.JsonUtility.FromJson<GameData.JsonDateTime>(GameDataHandler.Instance.GameData.lastBenfitGivenDate);
            differenceDay = (PluginManager.Instance.CurrentDateTime - dateresult).Days;
        }
        else
        {
            differenceDay = 1;
        }

        // Saving the today's date
        GameDataHandler.Instance.GameData.lastBenfitGivenDate = UnityEngine.JsonUtility.ToJson((GameData.JsonDateTime)PluginManager.Instance.CurrentDateTime);

        // Giving toast message to the player to let him know that the daily benfit was given
        PluginManager.Instance.ShowToast("Subcription Benfit Given Successfully");

        // Setting up the local notification
        if (LocalNotificationHandler_CaltaVo.Instance)
        {
            LocalNotificationHandler_CaltaVo.Instance.ScheduleNotification(LocalNotificationType_CaltaVo.ObtainReward, "Hey!! Collect your subscription rewards for the day ...");
        }
    }

	/// <summary>
	/// Called on the main thread when reward video is completed
	/// </summary>
	public void MainThreadOnRewardedFinished()
	{
		// A paused game (timeScale 0) is resumed at normal speed, and any other time scale is left
		// as it is.
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
		}

		// Only FreeCash changes state here, adding 250 to GameCash; Revive and DoubleReward take
		// no action in this method.
		switch (PluginManager.Instance.RewardPlacement)
		{
            // Revive the car
			case RewardType_CaltaVo.Revive:
				break;

            // Doubling the reward
			case RewardType_CaltaVo.DoubleReward:
				break;

            // Obtaining the free cash
			case RewardType_CaltaVo.FreeCash:
				GamePrefs.GameCash += 250;
				break;
        }
    }

	/// <summary>
	/// Called upon facebook share.
	/// </summary>
	public void OnFacebookShare(FacebookHandler_CaltaVo.SignIn signIn)
	{
		// Both share outcomes fall through with no effect.
		switch (signIn)
		{
			case FacebookHandler_CaltaVo.SignIn.SHARE:
				break;

			case FacebookHandler_CaltaVo.SignIn.SHAREPOPUP:
				break;
		}
	}

	/// <summary>
	/// Has no body, so sign-in changes have no effect here.
	/// </summary>
	public void OnSignInEvent(bool isSignIn)
	{
	}
}
