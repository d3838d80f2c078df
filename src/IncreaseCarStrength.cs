/*
 * Drives the garage upgrade panel for the car that carSelectionHandler.mee marks as displayedCar,
 * covering speed, acceleration, handling and nitro. Enabling the panel runs updateTexts. It loads
 * each stat's per-car level array into the Temp fields, caches the displayed car's levels, and
 * shows each buy button's price, or FULL at level 3. A Buy_ method checks saved cash against the
 * price at the cached level and deducts it through GameController. It then increments and saves
 * the level, adjusts the car's stat arrays, and calls updateTexts again so levels, prices and bars
 * follow the new save.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncreaseCarStrength : MonoBehaviour 
{

	/// <summary>
	/// Prices are indexed by the current upgrade level, so each array needs entries for levels 0 to
	/// 2; a car at level 1 shows and is charged carUpgradePrices_Acc[1].
	/// </summary>
	public int[] carUpgradePrices_Acc;
	public int[] carUpgradePrices_Speed;
	public int[] carUpgradePrices_Handle;
	public int[] carUpgradePrices_Nitro;

	public Text BuyAccText, BuySpeedText, BuyHandlingText, BuyNitroText;
	public Button BuyAccBtn, BuySpeedBtn, BuyHandlingBtn, BuyNitroBtn;

	public Text
		car_SpeedTxt, car_AccTxt, car_HandlTxt, car_NitroTxt,
		carMax_SpeedTxt, carMax_AccTxt, carMax_HandlTxt, carMax_NitroTxt, carNamesTxt;

	public Text SpeedStatusTxt, AccStatusTxt, HandlStatusTxt, NitroStatusTxt;

	public Slider Slider_Speed,Slider_Acc,Slider_Handle,Slider_Nitro;

	[SerializeField]
	private AudioSource audioSource;

	/// <summary>
	/// These hold the whole per-car level arrays as last loaded by updateTexts; the Buy_ methods
	/// increment one entry and save the whole array back, so updateTexts must have run first.
	/// </summary>
	private int[] carsUpgradeLevel_AccTemp;
	private int[] carsUpgradeLevel_SpeedTemp;
	private int[] carsUpgradeLevel_HandleTemp;
	private int[] carsUpgradeLevel_NitroTemp;


	/// <summary>
	/// These are the displayed car's levels, copied from the Temp arrays; they pick the price index
	/// and the "n / 3" status text.
	/// </summary>
	int AccLevel;
	int SpeedLevel;
	int HandlLevel;
	int NitroLevel;

	/// <summary>
	/// Reloading on every enable makes the cached levels and Temp arrays match the save and the
	/// displayed car before any Buy_ call.
	/// </summary>
	void OnEnable ()
	{
		updateTexts ();
		UpdateCarStrengthTxts ();
		if (audioSource)
			audioSource.Play ();
			
	}

	void updateTexts ()
	{
		carsUpgradeLevel_AccTemp = RCC_PlayerPrefsX.GetIntArray (GamePrefs.carsUpgradeLevel_Acc);
		carsUpgradeLevel_SpeedTemp = RCC_PlayerPrefsX.GetIntArray (GamePrefs.carsUpgradeLevel_Speed);
		carsUpgradeLevel_HandleTemp = RCC_PlayerPrefsX.GetIntArray (GamePrefs.carsUpgradeLevel_Handling);
		carsUpgradeLevel_NitroTemp = RCC_PlayerPrefsX.GetIntArray (GamePrefs.carsUpgradeLevel_Nitro);
		carNamesTxt.text = "" + MenuPageHandler.CarNamesArray [carSelectionHandler.mee.displayedCar];

		// displayedCar is read again here, but these cached levels only change when updateTexts
		// runs again.
		AccLevel = carsUpgradeLevel_AccTemp [carSelectionHandler.mee.displayedCar];
		SpeedLevel = carsUpgradeLevel_SpeedTemp [carSelectionHandler.mee.displayedCar];
		HandlLevel = carsUpgradeLevel_HandleTemp [carSelectionHandler.mee.displayedCar];
		NitroLevel = carsUpgradeLevel_NitroTemp [carSelectionHandler.mee.displayedCar];
		print ("displayedCar : " + carSelectionHandler.mee.displayedCar);

		// Level 3 is the cap: the button is disabled and shows FULL, localized with a leading
		// space once MenuPageHandler.multiLanguageDone is set.
		if (AccLevel >= 3) {
			BuyAccBtn.interactable = false;
			if (!MenuPageHandler.multiLanguageDone)
				BuyAccText.text = "FULL";
			else
				BuyAccText.text = " " + LanguageHandler.GetCurrentLanguageText ("FULL");
		} else {
			BuyAccBtn.interactable = true;
			BuyAccText.text = "" + carUpgradePrices_Acc [AccLevel];
		}
	
		if (SpeedLevel >= 3) {
			BuySpeedBtn.interactable = false;
			if (!MenuPageHandler.multiLanguageDone)
				BuySpeedText.text = "FULL";
			else
				BuySpeedText.text = " " + LanguageHandler.GetCurrentLanguageText ("FULL");
			
		} else {
			BuySpeedBtn.interactable = true;
			BuySpeedText.text = "" + carUpgradePrices_Speed [SpeedLevel];
		}

		if (HandlLevel >= 3) {
			BuyHandlingBtn.interactable = false;
			if (!MenuPageHandler.multiLanguageDone)
				BuyHandlingText.text = "FULL";
			else
				BuyHandlingText.text = " " + LanguageHandler.GetCurrentLanguageText ("FULL");
		} else {
			BuyHandlingBtn.interactable = true;
			BuyHandlingText.text = "" + carUpgradePrices_Handle [HandlLevel];
		}

		if (NitroLevel >= 3) {
			BuyNitroBtn.interactable = false;
			if (!MenuPageHandler.multiLanguageDone)
				BuyNitroText.text = "FULL";
			else
				BuyNitroText.text = " " + LanguageHandler.GetCurrentLanguageText ("FULL");
		} else {
			BuyNitroBtn.interactable = true;
			BuyNitroText.text = "" + carUpgradePrices_Nitro [NitroLevel];
		}
		UpdateCarStrengthTxts ();
	}

	public void Buy_Speed ()
	{
		// Cash is compared with the saved GAME_CASH value; at level 3 updateTexts has already
		// disabled this button.
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) >= carUpgradePrices_Speed [SpeedLevel]) {
			print ("Purchase Done");
			GameController.DeductCash (carUpgradePrices_Speed [SpeedLevel]);

			// Example: level 0 becomes 1, AllCarSpeeds gains 5 for this car, and updateTexts then
			// shows the level-1 price.
			carsUpgradeLevel_SpeedTemp [carSelectionHandler.mee.displayedCar]++;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.carsUpgradeLevel_Speed, carsUpgradeLevel_SpeedTemp);

			int[] speeds = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarSpeeds);
			speeds [carSelectionHandler.mee.displayedCar] += 5;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarSpeeds, speeds);

			carSelectionHandler.mee.UpdateCashText ();
			updateTexts ();
		} else {
			// Without enough cash nothing is saved; the shop page opens instead.
			carSelectionHandler.mee.show_StoreShopPage ("shop");
			print ("Not Enough Cash..");
		}
	}

	public void Buy_Acceleration ()
	{
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) >= carUpgradePrices_Acc [AccLevel]) {
			print ("Purchase Done");
			GameController.DeductCash (carUpgradePrices_Acc [AccLevel]);

			carsUpgradeLevel_AccTemp [carSelectionHandler.mee.displayedCar]++;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.carsUpgradeLevel_Acc, carsUpgradeLevel_AccTemp);

			int[] accs = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarAcc);
			// Each acceleration level adds 6 to the shown stat and 1000 to the separate
			// AllCarAcceleration value.
			accs [carSelectionHandler.mee.displayedCar] += 6;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarAcc, accs);

			int[] accelerations = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarAcceleration);
			accelerations [carSelectionHandler.mee.displayedCar] += 1000;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarAcceleration, accelerations);

			carSelectionHandler.mee.UpdateCashText ();
			updateTexts ();
		} else {
			carSelectionHandler.mee.show_StoreShopPage ("shop");
			print ("Not Enough Cash..");
		}
	}

	public void Buy_Handling ()
	{
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) >= carUpgradePrices_Handle [HandlLevel]) {
			print ("Purchase Done");
			GameController.DeductCash (carUpgradePrices_Handle [HandlLevel]);

			carsUpgradeLevel_HandleTemp [carSelectionHandler.mee.displayedCar]++;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.carsUpgradeLevel_Handling, carsUpgradeLevel_HandleTemp);

			// The shown handling stat rises by 5, while the separate AllCarHandling array rises by
			// 2000.
			int[] handls = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarHandl);
			handls [carSelectionHandler.mee.displayedCar] += 5;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarHandl, handls);

			int[] handlings = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarHandling);
			handlings [carSelectionHandler.mee.displayedCar] += 2000;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarHandling, handlings);

			carSelectionHandler.mee.UpdateCashText ();
			updateTexts ();
		} else {
			carSelectionHandler.mee.show_StoreShopPage ("shop");
			print ("Not Enough Cash..");
		}
	}

	public void Buy_Nitro ()
	{
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) >= carUpgradePrices_Nitro [NitroLevel]) {
			print ("Purchase Done");
			GameController.DeductCash (carUpgradePrices_Nitro [NitroLevel]);

			carsUpgradeLevel_NitroTemp [carSelectionHandler.mee.displayedCar]++;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.carsUpgradeLevel_Nitro, carsUpgradeLevel_NitroTemp);

			// Nitro upgrades raise the shown stat by 7 and lower AllCarNitroConsumption by 5, so
			// after three upgrades a car's nitro is 21 higher and its consumption 15 lower.
			int[] nitros = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarNitro);
			nitros [carSelectionHandler.mee.displayedCar] += 7;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarNitro, nitros);

			int[] nitroConsumptions = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarNitroConsumption);
			nitroConsumptions [carSelectionHandler.mee.displayedCar] -= 5;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.AllCarNitroConsumption, nitroConsumptions);
		
			carSelectionHandler.mee.UpdateCashText ();
			updateTexts ();
		} else {
			carSelectionHandler.mee.show_StoreShopPage ("shop");
			print ("Not Enough Cash..");
		}
	}

	/// <summary>
	/// Shows each stat as "current / max" from the saved arrays, fills the sliders and writes
	/// "level / 3" status text; the status uses the cached levels, so updateTexts must have loaded
	/// them first.
	/// </summary>
	void UpdateCarStrengthTxts ()
	{

		int[] AllSpeeds = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarSpeeds);
		int[] AllMaxSpeeds = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarMaxSpeeds);
		car_SpeedTxt.text = "" + AllSpeeds [carSelectionHandler.mee.displayedCar] + " / " + AllMaxSpeeds [carSelectionHandler.mee.displayedCar];

		int[] AllAccs = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarAcc);
		int[] AllMaxAccs = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarMaxAcc);
		car_AccTxt.text = "" + AllAccs [carSelectionHandler.mee.displayedCar] + " / " + AllMaxAccs [carSelectionHandler.mee.displayedCar];

		int[] AllHandls = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarHandl);
		int[] AllMaxHandls = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarMaxHandl);
		car_HandlTxt.text = "" + AllHandls [carSelectionHandler.mee.displayedCar] + " / " + AllMaxHandls [carSelectionHandler.mee.displayedCar];

		int[] AllNitros = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarNitro);
		int[] AllMaxNitros = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarMaxNitro);
		car_NitroTxt.text = "" + AllNitros [carSelectionHandler.mee.displayedCar] + " / " + AllMaxNitros [carSelectionHandler.mee.displayedCar];

		// Speed is divided by 415 and the other stats by 100 to get the slider value; a speed of
		// 207 gives about 0.50 and an acceleration of 60 gives 0.6.
		Slider_Speed.value = (float)AllSpeeds [carSelectionHandler.mee.displayedCar] / 415;
		Slider_Acc.value = (float)AllAccs [carSelectionHandler.mee.displayedCar] / 100;
		Slider_Handle.value = (float)AllHandls [carSelectionHandler.mee.displayedCar] / 100;
		Slider_Nitro.value = (float)AllNitros [carSelectionHandler.mee.displayedCar] / 100;

		SpeedStatusTxt.text = SpeedLevel + " / 3"; 
		AccStatusTxt.text = AccLevel + " / 3"; 
		HandlStatusTxt.text = HandlLevel + " / 3"; 
		NitroStatusTxt.text = NitroLevel + " / 3";
	}


}
