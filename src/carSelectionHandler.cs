/*
 * Runs the car selection and customization screen. It spawns car preview prefabs when needed,
 * pages through cars, unlocks them with cash, in-app products or a countdown, edits wheels,
 * spoilers, colors and wraps, and leaves for the next scene. Lasting state sits in
 * RCC_PlayerPrefsX keys: selected car, unlock flag arrays, per-car wheel and spoiler choices, and
 * cash. Most actions read those keys afresh and rebuild buttons and labels from them. displayedCar
 * is the shared cursor that the refresh helpers index with, so they are rerun after every move.
 * The help-level flag switches much of the screen into a locked tutorial mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public partial class carSelectionHandler : MonoBehaviour {

	/// <summary>
	/// Set to the live instance in OnEnableIt. Several methods index through mee.displayedCar
	/// rather than this, so it must be assigned before they run.
	/// </summary>
	public static carSelectionHandler mee = null;

	public GameObject NormalCars;

	/// <summary>
	/// Raised by hideAllbtns when a design page opens and lowered again by backBtnClick_2. Being
	/// static, it can be read without a reference to this instance.
	/// </summary>
	public static bool carDesignScene = false;
	public GameObject SuperCars;
	/// <summary>
	/// Set to "color", "rim", "spoiler" or "wrap" when the matching design page opens; it starts as
	/// "tyre".
	/// </summary>
	public string cameraViewType = "tyre";

	/// <summary>
	/// Names the page now open. Values are "mainscreen", "supercars", "access", "upgrade", "shop",
	/// "viewcar", "profile" or "SpecialEventConformPage", and every page switch in this class
	/// writes it.
	/// </summary>
	private string escapePage = "mainscreen";


	/// <summary>
	/// Indexed by car number from 0. Slot i holds the prefab SelectCar_(i+1), and a null slot is
	/// filled on demand by nextInvoke or prevInvoke.
	/// </summary>
	public GameObject[] playerCarsArray;
	public GameObject[] SuperCarsArray;
	/// <summary>
	/// Color panels parallel to playerCarsArray. StartIt walks them using playerCarsArray.Length,
	/// so this array must be at least as long.
	/// </summary>
	public GameObject[] carsColorsArray;

	/// <summary>
	/// Highlight and scroll view per design page, in the order color, rims, spoiler, wraps (indices
	/// 0 to 3), as the design button handlers use them.
	/// </summary>
	public GameObject[] carDesignBtnHilite;

	public GameObject[] carDesignScrollViews;


	public GameObject[] playerCarwheelsUI;
	public GameObject[] playerCarSpoilersUI;
	public GameObject[] playerCarWraps_UI;
	/// <summary>
	/// Cash price by car index. It is written to the price label for every displayed car, including
	/// ones sold by in-app purchase or subscription.
	/// </summary>
	public int[] carPrices;
	/// <summary>
	/// Cash prices by wheel or spoiler index. Items 9 and 10 are bought as in-app products, so
	/// their entries are not read by the buy handlers.
	/// </summary>
	public int[] WheelPrices;
	public int[] SpoilerPrices;

	public Button nextBtn;
	public Button prevBtn;
	public int displayedCar;
	public Image RankPercent;

	public GameObject backBtn_1;
	public GameObject backBtn_2;
	public GameObject backBtn_3;
	public GameObject nextArrow;
	public GameObject prevArrow;
	public GameObject playBtn;
	public GameObject UpdateBtn;
	public GameObject buyBtn;
	public GameObject buyBtn_Price;
	public GameObject buyBtn_Subscription;
	public GameObject carUpgradeBar;
	public GameObject profile_Button;
	public GameObject settingsPage;
	public GameObject CarStrengthUI;
	public GameObject CarStrengthUpgrade;
	public GameObject TimerObject;
	public GameObject BackBtn_FromSupercars;
	public GameObject PlayBtn_SpecialCars;
	public GameObject Req_SpecialCars;

	public Text GameCashText;
	public Text car_SpeedTxt;
	public Text car_AccTxt;
	public Text car_HandlTxt;
	public Text car_NitroTxt;
	public Text totalWrapsOwned;
	public Text PlayerRankText;
	public Text carPurchasePrice;
	public Slider Slider_Speed;
	public Slider Slider_Acc;
	public Slider Slider_Handle;
	public Slider Slider_Nitro;
	public GameObject shopStorePage;
	public GameObject StoreShopContent;
	public GameObject shopPosition;
	public GameObject storePosition;
	public GameObject Shop_backBtn;
	public GameObject CarSelPage;
	public GameObject CarUpgradeMainPage;
	public GameObject CarUpgradeBtnsPage;
	public GameObject Header;
	public GameObject viewCarBackBtn;
	public GameObject SuperCarParent;
	public GameObject SuperCarPos1;
	public GameObject SuperCarPos2;

	[SerializeField]
	private CameraSmoothFollowWithRotation CameraScript;
	[SerializeField]
	private float CameraResetheight;

	public Text CarNameText;

	public GameObject DefaultWheelImg;

	public GameObject SpecialEventCards;


	public GameObject[] SpecialCardsPos;

	public Text TimerText;


	public Text BuyTextInApp;

	public Text CardsUnlockedTxt;

	public GameObject reqTxt;

	public GameObject SuperCar_CardUnlockScreen;

	public Text totalWheelsOwnedTxt;
	public Text totalSpoilersOwnedTxt;

	public GameObject[] SuperCarsCardsList;

	public GameObject youAreReadyNow;

	public GameObject ArrowImage;

	public GameObject LoadingImg;

	public GameObject scaleImage;

	/// <summary>
	/// Deadline parsed from storage in checkPlayBtnStatus. SetDefaultTimerValues also uses it to
	/// compute new deadlines.
	/// </summary>
	private System.DateTime lasttime;

	/// <summary>
	/// While true, Update counts down targetTimevalue and redraws TimerText every frame.
	/// </summary>
	private bool startTimer;

	/// <summary>
	/// One-based super car number last shown by ShowSuperCars and saved by PlayBtn_SuperCar.
	/// </summary>
	private int superCarNum;

	public static bool SuperCarCardUnlockedAnim = false;

	/// <summary>
	/// Selects the timed car. Slot 0 maps to car index 1 and product 13; slot 1 maps to car index 2
	/// and product 14.
	/// </summary>
	private int CurrentTimerCar;

	public GameObject ColorApplyBtns;

	/// <summary>
	/// Recomputed from the unlock arrays by CheckAllStatus_UI on each run.
	/// </summary>
	private int wheelsOwned;
	private int spoilersOwned;

	/// <summary>
	/// Instantiates only the car shown first rather than every prefab. The others are loaded in
	/// nextInvoke and prevInvoke when the player reaches them.
	/// </summary>
	void Awake(){
		print ("--------------1");
		// In the help level the first prefab is shown under NormalCars, but it is not stored in
		// playerCarsArray.
		if (RCC_PlayerPrefsX.GetBool(GamePrefs.ShowHelpLevel)) {
			GameObject car = Instantiate (Resources.Load ("Car_Prefabs/CarSelCars/SelectCar_1"))as GameObject;
			car.transform.SetParent (NormalCars.transform);
			car.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			car.transform.localEulerAngles = Vector3.zero;
			car.gameObject.SetActive (true);
		} else {
			// Prefab numbers run one above the saved index. A saved SelectedCar of 2 loads
			// SelectCar_3 and stores it in slot 2.
			int SelectedCarNo = RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar) + 1;
			print ("----------##-----------" + "Car_Prefabs/CarSelCars/SelectCar_" + SelectedCarNo);
			GameObject car = Instantiate (Resources.Load ("Car_Prefabs/CarSelCars/SelectCar_" + SelectedCarNo))as GameObject;
			car.transform.SetParent (NormalCars.transform);
			car.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			car.transform.localEulerAngles = Vector3.zero;
			car.gameObject.SetActive (false);
			playerCarsArray [SelectedCarNo - 1] = car;
			playerCarsArray [RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar)].gameObject.SetActive (true);
		}
		// OnEnableIt must run before StartIt, because it assigns mee, which StartIt's helpers
		// read.
		OnEnableIt ();
		StartIt ();
	}

	void OnEnableIt(){
		print ("--------------2");

		// Assigned first, so the helpers called below, which read mee.displayedCar, have an
		// instance to use.
		mee = this;

		escapePage = "mainscreen";



		// Outside the help level the special event cards slide to their second position over 0.25
		// s, and their play and requirement controls are hidden.
		if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) 
		{
			PlayBtn_SpecialCars.gameObject.SetActive (false);
			iTween.MoveTo (SpecialEventCards.gameObject, iTween.Hash ("position",SpecialCardsPos[1].transform.position, "easetype", iTween.EaseType.linear, "time", 0.25f));
			Req_SpecialCars.gameObject.SetActive (false);
		}

		if (MenuPageHandler.upgradeBtnClick) {
			playBtn.gameObject.SetActive (false);
		}

		// displayedCar still holds its serialized value at this point. StartIt later sets it from
		// the saved selection and refreshes these labels again.
		UpdateCarStrengthTxts ();
		AssiginCarNames ();
		// Must run before any checkPlayBtnStatus call, because that method parses the stored
		// deadline strings written here.
		SetDefaultTimerValues ();

		// The help level hides paging, disables the first back button and shows the guiding arrow.
		// The career flag on MenuPageHandler follows the same switch.
		if (RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {
			nextBtn.gameObject.SetActive (false);
			prevBtn.gameObject.SetActive (false);
			backBtn_1.transform.GetComponent<Button> ().interactable = false;
			ArrowImage.gameObject.SetActive (true);
			MenuPageHandler.ShowCareerButton = true;
		} else {
			nextBtn.gameObject.SetActive (true);
			prevBtn.gameObject.SetActive (true);
			backBtn_1.transform.GetComponent<Button> ().interactable = true;
			ArrowImage.gameObject.SetActive (false);
			MenuPageHandler.ShowCareerButton = false;
		}
	}

	void StartIt()
	{
		print ("--------------3");
		if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {
			// Hides every color panel, then shows only the saved car's panel. The saved car is
			// also placed at height 0.2.
			for (int k = 0; k < playerCarsArray.Length; k++) {
				carsColorsArray [k].gameObject.SetActive (false);
			}

			playerCarsArray [RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar)].gameObject.SetActive (true);
			playerCarsArray [RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar)].gameObject.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			carsColorsArray [RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar)].gameObject.SetActive (true);
		}

		// The saved selection becomes the cursor. At either end of the list the matching arrow is
		// made non-interactable; for example, index 0 disables prev.
		displayedCar = RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar);

		if (displayedCar == 0) {
			prevBtn.interactable = false;
		}
		if (displayedCar == playerCarsArray.Length - 1) {
			nextBtn.interactable = false;
		}

		// Outside the help level every design highlight and scroll view starts hidden. In the help
		// level they keep their scene state.
		for (int x = 0; x < carDesignBtnHilite.Length; x++) 
		{
			if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) 
			{
				carDesignBtnHilite [x].gameObject.SetActive (false);
			}
		}

		for (int j = 0; j < carDesignScrollViews.Length; j++) {
			if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) 
			{
				carDesignScrollViews [j].gameObject.SetActive (false);
			}
		}

		UpdateCarStrengthTxts ();
		checkPlayBtnStatus (displayedCar);
		UpdateCashText ();
		CheckAllStatus_UI ();

		// Repeated after checkPlayBtnStatus and CheckAllStatus_UI, because those can turn the play
		// button back on for an unlocked car.
		if (MenuPageHandler.upgradeBtnClick) {
			playBtn.gameObject.SetActive (false);
		}

		AssiginCarNames ();
		print ("currentLevel is : "+GameController.currentLevel);

		// If a super car was the last choice, the screen reopens on that super car's view.
		if ((RCC_PlayerPrefsX.GetBool (GamePrefs.SuperCarSelected))) {
			ShowSuperCars(RCC_PlayerPrefsX.GetInt (GamePrefs.SuperCarNumber));
		}
		changeSelectedTxt ();
	}


	/// <summary>
	/// Each vehicle deadline is written once, as local time plus the server-given hours, and only
	/// while its stored string is empty, so later visits keep the same deadline. For example, with
	/// Vehicle2UnlockTime 24 the second vehicle unlocks 24 hours after the first visit.
	/// </summary>
	void SetDefaultTimerValues(){

		if (GameDataHandler.Instance.GameData.SecoundVehicleTimerUnlock == string.Empty) {
			
			lasttime = System.DateTime.Now;

			lasttime =lasttime.AddHours (ServerDataHandler.Instance.BaseData.Vehicle2UnlockTime);

			// Saved with DateTime.ToString and read back with DateTime.Parse in
			// checkPlayBtnStatus. Both use the current culture.
			GameDataHandler.Instance.GameData.SecoundVehicleTimerUnlock = lasttime.ToString ();
		}

		if (GameDataHandler.Instance.GameData.ThirdVehicleTimerUnlock == string.Empty) {

			lasttime = System.DateTime.Now;

			lasttime =lasttime.AddHours (ServerDataHandler.Instance.BaseData.Vehicle3UnlockTime);

			GameDataHandler.Instance.GameData.ThirdVehicleTimerUnlock = lasttime.ToString ();
		}

	}

	/// <summary>
	/// Called on every car change, so the new car is framed from the default rotation offset and
	/// height.
	/// </summary>
	void ResetCameraValues()
	{
		print ("Camera Reset........");
		CameraScript.rotationOffSet = CameraResetOffset;
		CameraScript.height = CameraResetheight;
	}

	/// <summary>
	/// Also refreshes the rank label and the rank fill bar, whose fill is the stored percent over
	/// 100, so 45 gives 0.45.
	/// </summary>
	public void UpdateCashText()
	{
		PlayerRankText.text = string.Empty+RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerRank);
		RankPercent.fillAmount = RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerNextRankPercent) / 100f;

		// The label must already hold a plain integer, because the animation starts from the
		// number now shown.
		int originalValue = int.Parse(GameCashText.text);
		int cashValue = RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH);

		// iTween calls updateText by name each frame, easing from the shown number to the saved
		// cash over one second.
		iTween.ValueTo(gameObject, iTween.Hash("from", originalValue, "to", cashValue, "time", 1.0f, "delay", 0f, "onupdatetarget", gameObject, "onupdate", "updateText","easetype", iTween.EaseType.easeOutQuad));
	}

	/// <summary>
	/// Target of the iTween onupdate callback; renaming it stops the cash label from changing.
	/// </summary>
	void  updateText(int newValue) 
	{
		GameCashText.text =string.Empty + newValue ;
	}




	void AssiginCarNames()
	{
		// MenuPageHandler.CarNamesArray needs an entry for every car index the cursor can reach.
		CarNameText.text = string.Empty + MenuPageHandler.CarNamesArray [displayedCar];
	}

	/// <summary>
	/// Shows only the child of DefaultWheelImg whose index equals the displayed car, so it needs
	/// one child per car.
	/// </summary>
	void UpdateDefaultTyreImg()
	{
		foreach (Transform child in DefaultWheelImg.transform) 
		{
			child.gameObject.SetActive (false);
		}
		DefaultWheelImg.transform.GetChild (mee.displayedCar).gameObject.SetActive (true);	
	}

	/// <summary>
	/// Each stat array is indexed by car. Speed is scaled by 415 and the other stats by 100 for the
	/// sliders, so a speed of 207 sets the slider to about 0.5.
	/// </summary>
	void  UpdateCarStrengthTxts()
	{
		int[] CarSpeeds = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarSpeeds);
		car_SpeedTxt.text =string.Empty + CarSpeeds[mee.displayedCar] ;
		int[] CarAcc = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarAcc);
		car_AccTxt.text =string.Empty + CarAcc[mee.displayedCar] ;
		int[] CarHandl = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarHandl);
		car_HandlTxt.text =string.Empty + CarHandl[mee.displayedCar] ;	
		int[] CarNitro = RCC_PlayerPrefsX.GetIntArray (GamePrefs.AllCarNitro);
		car_NitroTxt.text = string.Empty + CarNitro [mee.displayedCar] ;


		Slider_Speed.value = CarSpeeds[mee.displayedCar]/415f;
		Slider_Acc.value = CarAcc[mee.displayedCar]/100f;
		Slider_Handle.value = CarHandl[mee.displayedCar]/100f;
		Slider_Nitro.value = CarNitro[mee.displayedCar]/100f;
	}

	/// <summary>
	/// Shows the loading images and delays the swap by 0.2 s. Invoke finds nextInvoke by name.
	/// </summary>
	public void nextCar(){
		print ("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
		LoadingImg.gameObject.SetActive (true);
		scaleImage.gameObject.SetActive (true);
		Invoke ("nextInvoke", 0.2f);
	}

	/// <summary>
	/// Loads the next car lazily. From displayedCar 4, slot 5 is null, so SelectCar_6 is
	/// instantiated hidden into slot 5.
	/// </summary>
	void nextInvoke()
	{
		if (playerCarsArray [displayedCar + 1] == null) {
			int CarNo = displayedCar + 2;
			GameObject car = Instantiate (Resources.Load ("Car_Prefabs/CarSelCars/SelectCar_" + CarNo))as GameObject;
			car.transform.SetParent (NormalCars.transform);
			car.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			car.transform.localEulerAngles = Vector3.zero;
			car.gameObject.SetActive (false);

			playerCarsArray [CarNo - 1] = car;
		}

		//Reset Camera Rotation
		ResetCameraValues();

		// Hides the car being left and every active color panel before the cursor moves.
		for (int i = 0; i < playerCarsArray.Length; i++) {
			playerCarsArray [displayedCar].gameObject.SetActive (false);

			if (carsColorsArray [i].gameObject.activeInHierarchy) {
				carsColorsArray [i].gameObject.SetActive (false);
			}
		}

		prevBtn.interactable = true;

		// The cursor moves only while below the last index, and the next button turns off once it
		// reaches the last index.
		if (displayedCar < playerCarsArray.Length - 1) {
			displayedCar++;
			if (displayedCar >= playerCarsArray.Length - 1) {
				nextBtn.interactable = false;
			}
		}


		// The incoming car is placed at height 0.8, not the 0.2 used at startup.
		playerCarsArray [displayedCar].gameObject.transform.localPosition = new Vector3 (0f, 0.8f, 0f);
		playerCarsArray [displayedCar].gameObject.SetActive (true);
		carsColorsArray [displayedCar].gameObject.SetActive (true);


		// Every label and button is rebuilt for the new cursor. checkPlayBtnStatus also starts or
		// stops the countdown for it.
		checkPlayBtnStatus (displayedCar);

		UpdateCarStrengthTxts ();
		CheckAllStatus_UI ();
		AssiginCarNames ();
		changeSelectedTxt ();

		if (SoundController.Instance) {
			SoundController.Instance.CarSelectionChangeSound ();
		}
	}

	public void prevCar(){
		print ("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
		LoadingImg.gameObject.SetActive (true);
		scaleImage.gameObject.SetActive (true);
		Invoke ("prevInvoke", 0.2f);
	}

	/// <summary>
	/// Mirrors nextInvoke. From displayedCar 4, slot 3 is null, so CarNo is 4 and SelectCar_4 is
	/// loaded into slot 3.
	/// </summary>
	void prevInvoke(){

		if (playerCarsArray [displayedCar - 1] == null) {
			int CarNo = displayedCar;
			GameObject car = Instantiate (Resources.Load ("Car_Prefabs/CarSelCars/SelectCar_" + CarNo))as GameObject;
			car.transform.SetParent (NormalCars.transform);
			car.transform.localPosition = new Vector3 (0f, 0.2f, 0f);
			car.transform.localEulerAngles = Vector3.zero;
			car.gameObject.SetActive (false);

			playerCarsArray [CarNo - 1] = car;
		}

		//Reset Camera Rotation
		ResetCameraValues();

		for (int i = 0; i < playerCarsArray.Length; i++) {
			playerCarsArray [displayedCar].gameObject.SetActive (false);

			if (carsColorsArray [i].gameObject.activeInHierarchy) {
				carsColorsArray [i].gameObject.SetActive (false);
			}
		}

		nextBtn.interactable = true;

		// The cursor stops at 0, and the previous button turns off once it reaches index 0.
		if (displayedCar > 0) {
			displayedCar--;
			if (displayedCar < 1) {
				prevBtn.interactable = false;
			}
		}

		playerCarsArray [displayedCar].gameObject.transform.localPosition = new Vector3 (0f, 0.8f, 0f);
		playerCarsArray [displayedCar].gameObject.SetActive (true);
		carsColorsArray [displayedCar].gameObject.SetActive (true);

		checkPlayBtnStatus (displayedCar);

		UpdateCarStrengthTxts ();
		CheckAllStatus_UI ();
		AssiginCarNames ();
		changeSelectedTxt ();

		if (SoundController.Instance) {
			SoundController.Instance.CarSelectionChangeSound ();
		}
	}


	public void changeSelectedTxt()
	{

		// Compares the cursor only with the saved selection; it does not check whether the car is
		// unlocked.
		if (displayedCar == RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar)) 
		{
			carSelectedTxt.text = LanguageHandler.GetCurrentLanguageText("SELECTED");
		} 
		else
		{
			carSelectedTxt.text = LanguageHandler.GetCurrentLanguageText("SELECT");
		}
	}

	/// <summary>
	/// carNum is 1-based: carNum 3 shows SuperCarsArray[2] and card list entry 2. It hides the
	/// normal cars and the upgrade page.
	/// </summary>
	public void ShowSuperCars(int carNum){
		superCarNum = carNum;
		iTween.MoveTo (SpecialEventCards.gameObject, iTween.Hash ("position",SpecialCardsPos[0].transform.position, "easetype", iTween.EaseType.linear, "time", 0.25));
		escapePage = "supercars"; /// set path to supercars page
		BackBtn_FromSupercars.gameObject.SetActive (true);
		backBtn_1.gameObject.SetActive (false);
		CarNameText.text = "SuperCar_"+carNum;
		iTween.MoveTo (SuperCarParent.gameObject, iTween.Hash ("position",SuperCarPos2.transform.localPosition, "easetype", iTween.EaseType.linear, "time", 0.25f,"islocal",true));
		CarUpgradeMainPage.gameObject.SetActive (false);
		NormalCars.gameObject.SetActive (false);
		SuperCars.gameObject.SetActive (true);
		for (int i = 0; i < SuperCarsArray.Length; i++) {
			SuperCarsArray [i].gameObject.SetActive (false);
		}
		SuperCarsArray [carNum - 1].gameObject.SetActive (true);
		for (int i = 0; i < SuperCarsCardsList.Length; i++) {
			SuperCarsCardsList [i].gameObject.SetActive (false);
		}
		SuperCarsCardsList [carNum - 1].gameObject.SetActive (true);


		// A super car is playable only when its number is below the stored SuperCarLevel. For
		// example, level 3 allows cars 1 and 2.
		if (carNum < RCC_PlayerPrefsX.GetInt (GamePrefs.SuperCarLevel)) {
			PlayBtn_SpecialCars.gameObject.SetActive (true);
			Req_SpecialCars.gameObject.SetActive (false);
		} else {
			PlayBtn_SpecialCars.gameObject.SetActive (false);
			Req_SpecialCars.gameObject.SetActive (true);
		}

		// For each of the first N cards, where N is this car's stored card count, child 1 is
		// hidden. The outer loop repeats the same work once per card in the list.
		int[] tempCardsAvailableSuperCar = RCC_PlayerPrefsX.GetIntArray (GamePrefs.SuperCarCardsData);

		for (int i = 0; i < SuperCarsCardsList [carNum-1].transform.childCount; i++) {
			for (int j = 0; j < tempCardsAvailableSuperCar[carNum-1]; j++) {
				SuperCarsCardsList [carNum-1].transform.GetChild (j).gameObject.transform.GetChild (1).gameObject.SetActive (false);
			}
		}

		// Shows the count against a fixed total of 8, for example "5/8".
		CardsUnlockedTxt.text = string.Empty + tempCardsAvailableSuperCar [carNum - 1] + "/8";

		if (SuperCarCardUnlockedAnim) {
			print ("Card Unlocked Sucessfully.................");
		}
	}

	public void PlayButtonSound()
	{
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonSound ();
		}
	}

	public void PlayInAppButtonSound()
	{
		if (SoundController.Instance) {
			SoundController.Instance.PlaySpecialButtonSound ();
		}
	}

	public void backBtnClick_SuperCars()
	{
		HideSupercarsShowMainCars ();
	}

	/// <summary>
	/// Clears the saved super car choice and slides the cards back. The super car parent's position
	/// depends on whether the displayed normal car is unlocked, and the method ends in
	/// backBtnClick_2 to restore the main page.
	/// </summary>
	void HideSupercarsShowMainCars()
	{
		RCC_PlayerPrefsX.SetBool (GamePrefs.SuperCarSelected,false);
		PlayBtn_SpecialCars.gameObject.SetActive (false);
		iTween.MoveTo (SpecialEventCards.gameObject, iTween.Hash ("position",SpecialCardsPos[1].transform.position, "easetype", iTween.EaseType.linear, "time", 0.25f));
		Req_SpecialCars.gameObject.SetActive (false);
		AssiginCarNames();
		print ("===================="+RCC_PlayerPrefsX.GetBool (GamePrefs.SuperCarSelected));
		NormalCars.gameObject.SetActive (true);
		SuperCars.gameObject.SetActive (false);
		int[] tempSuperCarsData = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
		if (tempSuperCarsData [displayedCar] == 1) {
			iTween.MoveTo (SuperCarParent.gameObject, iTween.Hash ("position",SuperCarPos1.transform.localPosition, "easetype", iTween.EaseType.linear, "time", 0.25f,"islocal",true));
		} else {
			iTween.MoveTo (SuperCarParent.gameObject, iTween.Hash ("position",SuperCarPos2.transform.localPosition, "easetype", iTween.EaseType.linear, "time", 0.25f,"islocal",true));
		}
		backBtnClick_2 ();
	}

	/// <summary>
	/// Chooses one of four layouts for a car index: unlocked, the timed car at index 1,
	/// subscription cars at 3, 5 and 7, or a cash purchase. In the help level the unlocked and cash
	/// branches change nothing. The price label and achievement checks run for every index.
	/// </summary>
	void checkPlayBtnStatus(int disCar)
	{
		int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
		// A value of 1 in the unlock array means owned; any other value is treated as locked.
		if(totalCarsUnlocked[disCar]==1)
		{
			//Unlocked
			if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) 
			{
				playBtn.gameObject.SetActive (true);
				buyBtn.gameObject.SetActive (false);
				buyBtn_Price.gameObject.SetActive (false);
				buyBtn_Subscription.gameObject.SetActive (false);
				carUpgradeBar.gameObject.SetActive (true);
				UpdateBtn.gameObject.SetActive (true);
				TimerObject.gameObject.SetActive (false);
				startTimer = false;
			}
		}else if(disCar == 1)
		{
			//Buy in App 1 Car
			playBtn.gameObject.SetActive (false);
			// Index 1 is the timed car. It shows the countdown and its in-app price instead of the
			// play and buy buttons.
			buyBtn.gameObject.SetActive (false);
			buyBtn_Price.gameObject.SetActive (false);
			buyBtn_Subscription.gameObject.SetActive (false);
			carUpgradeBar.gameObject.SetActive (false);
			UpdateBtn.gameObject.SetActive (false);
			TimerObject.gameObject.SetActive (true);

			// The seconds until the stored deadline become the countdown. A deadline already
			// passed gives a negative value, which Update turns into an unlock on the next frame.
			lasttime = System.DateTime.Parse(GameDataHandler.Instance.GameData.SecoundVehicleTimerUnlock);

			System.TimeSpan t = lasttime-System.DateTime.Now;

			targetTimevalue = (float)t.TotalSeconds;

			startTimer = true;
			// Index 1 is tied to timer slot 0, which BuyInAppCar and InAppCarsPurchaseSuccess map
			// to product 13 and unlock index 1.
			CurrentTimerCar = 0;

			if (PluginManager.Instance) {
				
				PluginManager.Instance.SetProductText (13, BuyTextInApp, PluginManager.InAppPriceType.Normal);

			}

		}else if(disCar == 3 || disCar == 5 || disCar == 7)
		{
			//Buy Subscription Cars
			playBtn.gameObject.SetActive (false);
			// This branch shows only the subscription button and leaves TimerObject and startTimer
			// as they were.
			buyBtn.gameObject.SetActive (false);
			buyBtn_Price.gameObject.SetActive (false);
			buyBtn_Subscription.gameObject.SetActive (true);
			carUpgradeBar.gameObject.SetActive (false);
			UpdateBtn.gameObject.SetActive (false);
		}
		else
		{
			if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) 
			{
				playBtn.gameObject.SetActive (false);
				buyBtn.gameObject.SetActive (true);
				buyBtn_Price.gameObject.SetActive (true);
				buyBtn_Subscription.gameObject.SetActive (false);
				carUpgradeBar.gameObject.SetActive (false);
				UpdateBtn.gameObject.SetActive (false);
				TimerObject.gameObject.SetActive (false);
				startTimer = false;
			}
		}
		carPurchasePrice.text = string.Empty+carPrices [disCar];

		// The else-if chain reports at most one achievement per call, lowest threshold first. With
		// 12 unlocked cars and no keys stored, this call reports 5 and the next call reports 10.
		if (UnlockedCarCount >= 5 && !PlayerPrefs.HasKey ("UnlockAny5")) {
			PlayerPrefs.SetInt ("UnlockAny5", 1);
			GooglePlayGamesHandler.Instance.ReportProgress ("ACHIEVEMENT_ID_UNLOCK_ANY_5_CARS", 100d);
		}else
		if (UnlockedCarCount >= 10 && !PlayerPrefs.HasKey ("UnlockAny10")) {
			PlayerPrefs.SetInt ("UnlockAny10", 1);
			GooglePlayGamesHandler.Instance.ReportProgress ("ACHIEVEMENT_ID_UNLOCK_ANY_10_CARS", 100d);
		}else
		if (UnlockedCarCount >= 15 && !PlayerPrefs.HasKey ("UnlockAny15")) {
			PlayerPrefs.SetInt ("UnlockAny15", 1);
			GooglePlayGamesHandler.Instance.ReportProgress ("ACHIEVEMENT_ID_UNLOCK_ANY_15_CARS", 100d);
		}else
		if (UnlockedCarCount >= 20 && !PlayerPrefs.HasKey ("UnlockAny20")) {
			PlayerPrefs.SetInt ("UnlockAny20", 1);
			GooglePlayGamesHandler.Instance.ReportProgress ("ACHIEVEMENT_ID_UNLOCK_ANY_20_CARS", 100d);
		}

		// This runs after every branch above, so in the help level the play button always
		// ends up non-interactable after this method.
		if (RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel))
		{
			playBtn.transform.GetComponent<Button> ().interactable = false;
		}
	}


	/// <summary>
	/// Timer slot 0 buys product 13 and slot 1 buys product 14. Nothing happens when no
	/// PluginManager exists.
	/// </summary>
	public void BuyInAppCar()
	{
		if (PluginManager.Instance) {

			if (CurrentTimerCar == 0) {
				PluginManager.Instance.PurchaseProduct (13, PluginManager.InAppPriceType.Normal);
			} else if (CurrentTimerCar == 1) {
				PluginManager.Instance.PurchaseProduct (14, PluginManager.InAppPriceType.Normal);
			}
		
		}
	}

	/// <summary>
	/// Unlocks the car for the current timer slot, using the same mapping Update uses when the
	/// timer runs out, then rebuilds the layout for the displayed car.
	/// </summary>
	public void InAppCarsPurchaseSuccess()
	{
		int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
		if (CurrentTimerCar == 0) {
			totalCarsUnlocked [1] = 1;
		} else if (CurrentTimerCar == 1) {
			totalCarsUnlocked [2] = 1;
		}
		RCC_PlayerPrefsX.SetIntArray (GamePrefs.totalCarsUnlocked,totalCarsUnlocked);
		checkPlayBtnStatus (displayedCar);
	}


	/// <summary>
	/// Saves the super car flag and number before playBtnClicked. StartIt reads them on the next
	/// visit to reopen the super car view.
	/// </summary>
	public void PlayBtn_SuperCar()
	{
		RCC_PlayerPrefsX.SetBool (GamePrefs.SuperCarSelected,true);
		RCC_PlayerPrefsX.SetInt (GamePrefs.SuperCarNumber,superCarNum);
		playBtnClicked ();
	}

	public Text carSelectedTxt;

	/// <summary>
	/// Saves the displayed car as the choice without leaving the screen.
	/// </summary>
	public void SelectCarBtnClicked()
	{
		RCC_PlayerPrefsX.SetInt (GamePrefs.SelectedCar,displayedCar);
		carSelectedTxt.text =LanguageHandler.GetCurrentLanguageText("SELECTED");
	}

	/// <summary>
	/// Saves the displayed car and hides this screen before any scene load.
	/// </summary>
	public void playBtnClicked()
	{
		RCC_PlayerPrefsX.SetInt (GamePrefs.SelectedCar,displayedCar);
		mee.transform.gameObject.SetActive (false);

		// Multiplayer always goes to level selection. Every scene change here takes one of two
		// routes: set the asset-bundle target and load its loader scene, or load the loading page
		// with SceneLoader.NextScene naming the destination.
		if (GameController.IsMultiplayerLevel) {
			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.LevelSelectionPage);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.LevelSelectionPage;
			}
		} else {
			if (MenuPageHandler.SpecialEventPlaying) {

				// Random.Range with int bounds excludes the upper bound, so the level is 1 to 5.
				// The confirmation panel is shown, and no scene loads here.
				int rand = UnityEngine.Random.Range (1, 6);
				GameController.currentLevel = rand;
				conformationPannel.gameObject.SetActive (true);
				print ("Random SpecialLevel Picked........" + rand);
				escapePage = "SpecialEventConformPage"; // set path to conform page
			
			} else {
				SoundController.Instance.PlayRaceButtonSound ();
				if (MenuPageHandler.LoadFrom_AssetBundles)
				{	
					AssetBundleSceneManager.SetSceneName(AllSceneNames.LevelSelectionPage);
					SceneManager.LoadScene ("AssetBundleSceneLoading");
				}
				else
				{
					SceneManager.LoadScene (AllSceneNames.LoadingPage);
					SceneLoader.NextScene =AllSceneNames.LevelSelectionPage;
				}
			}
			// chooseTheme is indexed by currentLevel - 1, so currentLevel must be at least 1 here.
			print (GameController.currentLevel+"===================" + MenuPageHandler.chooseTheme[GameController.currentLevel-1]);
		}
	}


	/// <summary>
	/// Outside the help level it only hides this screen and loads nothing.
	/// </summary>
	public void YouAreReadyNow()
	{
		mee.transform.gameObject.SetActive (false);
		if (RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {
			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_2);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.GamePage_Day_2;
			}
		}
	}


	public void openGamePlay()
	{
		mee.transform.gameObject.SetActive (false);

		// Themes 1 to 4 pick the first day, second day, night or ice gameplay scene. Any other
		// theme hides this screen and loads nothing.
		if (MenuPageHandler.chooseTheme [GameController.currentLevel - 1] == 1) {

			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_1);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.GamePage_Day_1;
			}

		} else if (MenuPageHandler.chooseTheme [GameController.currentLevel - 1] == 2) {

			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_2);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.GamePage_Day_2;
			}

		} else if (MenuPageHandler.chooseTheme [GameController.currentLevel - 1] == 3) {

			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Night_1);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.GamePage_Night_1;
			}

		} else if (MenuPageHandler.chooseTheme [GameController.currentLevel - 1] == 4) {

			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_ICE);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.GamePage_Day_ICE;
			}

		}

	}


	/// <summary>
	/// Uses &gt;=, so a balance equal to the price buys the car. A shortfall opens the shop tab
	/// instead.
	/// </summary>
	public void CarBuyBtnClicked()
	{
		int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
		print ("displayedCar : " + displayedCar);
		if (RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH) >= carPrices [displayedCar ]) 
		{
			//Unlocked
			GameController.DeductCash(carPrices [displayedCar ]);
			totalCarsUnlocked [displayedCar] = 1;
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.totalCarsUnlocked, totalCarsUnlocked);
			checkPlayBtnStatus (displayedCar);
			UpdateCashText ();
			// Runs 0.2 s later, found by name through Invoke.
			Invoke ("showYouAreReadyPopup", 0.2f);
		} 
		else 
		{
			//Not Enough Cash
			show_StoreShopPage ("shop");
			print ("cash not available");
		}
	}

	/// <summary>
	/// Hides the price, and shows the ready popup only for car index 0.
	/// </summary>
	void showYouAreReadyPopup()
	{
		buyBtn_Price.gameObject.SetActive (false);
		if (displayedCar == 0) {
			youAreReadyNow.gameObject.SetActive (true);
		}
	}

	public GameObject conformationPannel;


	/// <summary>
	/// Each design button sets escapePage and accessOpen, hides the main controls through
	/// hideAllbtns, then shows its own highlight and scroll view by index. hideAllbtns also hides
	/// every color panel, so the car's own panel is turned back on here.
	/// </summary>
	public void ColoringBtnClick()
	{
		escapePage = "access"; // set Path to access page
		accessOpen = true;
		print ("Coloring Btn Clicked");
		SuperCarParent.gameObject.SetActive (false);
		cameraViewType = "color";
		hideAllbtns ();
		carDesignBtnHilite [0].gameObject.SetActive (true);
		carDesignScrollViews [0].gameObject.SetActive (true);
		carsColorsArray [displayedCar].gameObject.SetActive (true);
		CameraSmoothFollowWithRotation.Instance.adjustCamera ();

		// The apply buttons start hidden each time the color page opens; SaveCarColor hides them
		// again after saving.
		foreach (Transform child in mee.ColorApplyBtns.transform) 
		{
			child.gameObject.SetActive (false);
		}
	}

	public void RimsBtnClick()
	{
		escapePage = "access"; // set Path to access page
		accessOpen = true;
		print ("Rims Btn Clicked");
		SuperCarParent.gameObject.SetActive (false);
		cameraViewType = "rim";
		hideAllbtns ();
		carDesignBtnHilite [1].gameObject.SetActive (true);
		carDesignScrollViews [1].gameObject.SetActive (true);
		CameraSmoothFollowWithRotation.Instance.adjustCamera ();

		CheckAllStatus_UI();
		// Reapplies the saved wheel and spoiler, stored under per-car keys such as
		// selectedCarWheel_4, so a preview left from an earlier visit is dropped.
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (RCC_PlayerPrefsX.GetInt ("selectedCarWheel_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (RCC_PlayerPrefsX.GetInt ("selectedCarSpoiler_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().assiginWraps ();
	}

	public void SpoilerBtnClick()
	{
		escapePage = "access"; // set Path to access page
		accessOpen = true;
		print ("Spoiler Btn Clicked");
		SuperCarParent.gameObject.SetActive (false);
		cameraViewType = "spoiler";
		hideAllbtns ();
		carDesignBtnHilite [2].gameObject.SetActive (true);
		carDesignScrollViews [2].gameObject.SetActive (true);
		CameraSmoothFollowWithRotation.Instance.adjustCamera ();

		CheckAllStatus_UI();
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (RCC_PlayerPrefsX.GetInt ("selectedCarWheel_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (RCC_PlayerPrefsX.GetInt ("selectedCarSpoiler_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().assiginWraps ();
	}

	public void WrapsBtnClick()
	{
		escapePage = "access"; // set Path to access page
		accessOpen = true;
		print ("Wraps Btn Clicked" + displayedCar);
		SuperCarParent.gameObject.SetActive (false);
		cameraViewType = "wrap";
		hideAllbtns ();
		carDesignBtnHilite [3].gameObject.SetActive (true);
		carDesignScrollViews [3].gameObject.SetActive (true);


		// Shows only the wrap list belonging to the displayed car.
		HideAllWrapBtns ();
		playerCarWraps_UI [displayedCar].gameObject.SetActive (true);

		CameraSmoothFollowWithRotation.Instance.adjustCamera ();
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (RCC_PlayerPrefsX.GetInt ("selectedCarWheel_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (RCC_PlayerPrefsX.GetInt ("selectedCarSpoiler_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().assiginWraps ();
	}

	public void HideAllWrapBtns()
	{
		for (int i = 0; i < playerCarWraps_UI.Length; i++) {
			playerCarWraps_UI [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shared by every design page and by backBtnClick_2, which clears carDesignScene again after
	/// calling it.
	/// </summary>
	void hideAllbtns()
	{
		for (int i = 0; i < carDesignBtnHilite.Length; i++) {
			carDesignBtnHilite [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < carDesignScrollViews.Length; i++) {
			carDesignScrollViews [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < carsColorsArray.Length; i++) {
			carsColorsArray [i].gameObject.SetActive(false);
		}
		carDesignScene = true;

		backBtn_1.gameObject.SetActive (false);
		nextArrow.gameObject.SetActive (false);
		prevArrow.gameObject.SetActive (false);
		playBtn.gameObject.SetActive (false);
		backBtn_2.gameObject.SetActive (true);
		CarStrengthUI.gameObject.SetActive (false);
		UpdateBtn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Multiplayer, upgrade and special event entries return to the menu. Otherwise the player goes
	/// back to level selection.
	/// </summary>
	public void backBtnClick_1()
	{
		mee.transform.gameObject.SetActive (false);
		if (GameController.IsMultiplayerLevel) {
			if (MenuPageHandler.LoadFrom_AssetBundles)
			{	
				AssetBundleSceneManager.SetSceneName(AllSceneNames.MenuPage);
				SceneManager.LoadScene ("AssetBundleSceneLoading");
			}
			else
			{
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene =AllSceneNames.MenuPage;
			}
		} else {
			if (MenuPageHandler.upgradeBtnClick || MenuPageHandler.SpecialEventPlaying) {
				playBtn.gameObject.SetActive (false);
				if (MenuPageHandler.LoadFrom_AssetBundles)
				{	
					AssetBundleSceneManager.SetSceneName(AllSceneNames.MenuPage);
					SceneManager.LoadScene ("AssetBundleSceneLoading");
				}
				else
				{
					SceneManager.LoadScene (AllSceneNames.LoadingPage);
					SceneLoader.NextScene =AllSceneNames.MenuPage;
				}
			} else {
				if (MenuPageHandler.LoadFrom_AssetBundles)
				{	
					AssetBundleSceneManager.SetSceneName(AllSceneNames.LevelSelectionPage);
					SceneManager.LoadScene ("AssetBundleSceneLoading");
				}
				else
				{
					SceneManager.LoadScene (AllSceneNames.LoadingPage);
					SceneLoader.NextScene =AllSceneNames.LevelSelectionPage;
				}
			}
		}
	}

	/// <summary>
	/// Restores the main car page after a design, super car or store page. The play button comes
	/// back only for an unlocked car, and is hidden again when the screen was entered for an
	/// upgrade.
	/// </summary>
	public void backBtnClick_2()
	{
		escapePage = "mainscreen"; // set path to main page
		
	
		CarUpgradeMainPage.gameObject.SetActive (true);
		 SuperCarParent.gameObject.SetActive(true);
		hideAllbtns ();
		backBtn_1.gameObject.SetActive (true);
		nextArrow.gameObject.SetActive (true);
		prevArrow.gameObject.SetActive (true);
		int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
		if(totalCarsUnlocked[displayedCar]==1)
		{
			playBtn.gameObject.SetActive (true);
		}

		backBtn_2.gameObject.SetActive (false);
		BackBtn_FromSupercars.gameObject.SetActive (false);
		carDesignScene = false;
		accessOpen = false;
		CarStrengthUI.gameObject.SetActive (true);
		UpdateBtn.gameObject.SetActive (true);
		if (MenuPageHandler.upgradeBtnClick) {
			playBtn.gameObject.SetActive (false);
		}

		// Reapplies the saved wheel, spoiler and wraps, so any unapplied preview is undone.
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (RCC_PlayerPrefsX.GetInt ("selectedCarWheel_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (RCC_PlayerPrefsX.GetInt ("selectedCarSpoiler_" + displayedCar));
		playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().assiginWraps ();
	}

	/// <summary>
	/// Runs backBtnClick_2 first, then restores the objects upgradeBtnClick hid and moves the super
	/// car parent back to its first position.
	/// </summary>
	public void backBtnClick_3()
	{
		backBtnClick_2 ();
		escapePage = "mainscreen"; // set path to main page
		CarUpgradeMainPage.gameObject.SetActive (true);
		CarUpgradeBtnsPage.gameObject.SetActive (true);
		backBtn_1.gameObject.SetActive (true);
		backBtn_3.gameObject.SetActive (false);
		UpdateBtn.gameObject.SetActive (true);
		CarSelPage.gameObject.SetActive (true);
		carUpgradeBar.gameObject.SetActive (true);
		iTween.MoveTo (SuperCarParent.gameObject, iTween.Hash ("position",SuperCarPos1.transform.localPosition, "easetype", iTween.EaseType.linear, "time", 0.25f,"islocal",true));
		CarStrengthUpgrade.gameObject.SetActive (false);
		UpdateCarStrengthTxts ();

		if (MenuPageHandler.upgradeBtnClick) {
			playBtn.gameObject.SetActive (false);
		}
	}



	public GameObject CarWheelBuyBtn;
	public GameObject CarWheelPurchaseBtn;
	public GameObject CarWheelApplyBtn;

	/// <summary>
	/// Set by selectedWheel and read by buyWheelClick, WheelUnlockedSucessfully and
	/// ApplyWheelClick, so a wheel must be chosen before buying or applying.
	/// </summary>
	private int WheelClickedNumber;

	/// <summary>
	/// The wheel is previewed even when locked. Wheels 9 and 10 are in-app products 15 and 16,
	/// whose price text comes from PluginManager. Other locked wheels show their cash price from
	/// WheelPrices.
	/// </summary>
	public void selectedWheel(int WheelNo)
	{
		WheelClickedNumber = WheelNo;
		CarWheelBuyBtn.gameObject.SetActive (false);
		CarWheelPurchaseBtn.gameObject.SetActive (false);
		CarWheelApplyBtn.gameObject.SetActive (false);
		// Child 3 of each wheel entry is turned off here, and on again at the end only for the
		// clicked entry.
		foreach (GameObject child in playerCarwheelsUI) {
			child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}

		int[] wheelsStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalWheelsUnlocked);
		print("selected wheel Status is : "+wheelsStatus[WheelNo]);
		if(wheelsStatus[WheelNo]==1){
			
			playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (WheelNo);
			CarWheelApplyBtn.gameObject.SetActive (true);
		}
		else
		{
			print("Wheel Is Locked "+ WheelNo);
			playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheWheel (WheelNo);

			if (WheelNo == 10) {
			
				CarWheelPurchaseBtn.gameObject.SetActive (true);

				if (PluginManager.Instance) {
					PluginManager.Instance.SetProductText (16, CarWheelPurchaseBtn.gameObject.transform.GetChild (0).GetComponent<Text> (), PluginManager.InAppPriceType.Normal);
				}

			} else if (WheelNo == 9) {
			
				CarWheelPurchaseBtn.gameObject.SetActive (true);

				if (PluginManager.Instance) {
				
					PluginManager.Instance.SetProductText (15, CarWheelPurchaseBtn.gameObject.transform.GetChild (0).GetComponent<Text> (), PluginManager.InAppPriceType.Normal);

				}

			} else {
				
				CarWheelBuyBtn.gameObject.SetActive (true);
				CarWheelBuyBtn.gameObject.transform.GetChild (1).GetComponent<Text> ().text =string.Empty+ WheelPrices [WheelNo];
			}

		}

		playerCarwheelsUI [WheelNo].gameObject.transform.GetChild (3).gameObject.SetActive (true);
	}
	public int SpoilerClickedNumber;

	/// <summary>
	/// Same flow as selectedWheel, with spoilers 9 and 10 mapped to products 17 and 18.
	/// </summary>
	public void selectedSpoiler(int SpoilerNo)
	{
		SpoilerClickedNumber = SpoilerNo;
		CarSpoilerBuyBtn.gameObject.SetActive (false);
		CarSpoilerPurchaseBtn.gameObject.SetActive (false);
		CarSpoilerApplyBtn.gameObject.SetActive (false);
		foreach (GameObject child in playerCarSpoilersUI) {
			child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}

		int[] SpoilersStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalSpoilersUnlocked);
		print(SpoilerNo+" : selected spoiler Status is : "+SpoilersStatus[SpoilerNo]);
		if(SpoilersStatus[SpoilerNo]==1){

			playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (SpoilerNo);
			CarSpoilerApplyBtn.gameObject.SetActive (true);
		}
		else
		{
			print("spoiler Is Locked");
			playerCarsArray [displayedCar].GetComponent<changeCarDesigns> ().showTheSpoiler (SpoilerNo);

			if (SpoilerNo == 10) {

				CarSpoilerPurchaseBtn.gameObject.SetActive (true);

				if (PluginManager.Instance) {
					PluginManager.Instance.SetProductText (18, CarSpoilerPurchaseBtn.gameObject.transform.GetChild (0).GetComponent<Text> (), PluginManager.InAppPriceType.Normal);
				}

			} else if (SpoilerNo == 9) {

				CarSpoilerPurchaseBtn.gameObject.SetActive (true);

				if (PluginManager.Instance) {

					PluginManager.Instance.SetProductText (17, CarSpoilerPurchaseBtn.gameObject.transform.GetChild (0).GetComponent<Text> (), PluginManager.InAppPriceType.Normal);

				}

			} else {

				CarSpoilerBuyBtn.gameObject.SetActive (true);
				CarSpoilerBuyBtn.gameObject.transform.GetChild (1).GetComponent<Text> ().text = string.Empty+SpoilerPrices [SpoilerNo];
			}

		}

		playerCarSpoilersUI [SpoilerNo].gameObject.transform.GetChild (3).gameObject.SetActive (true);
	}


	/// <summary>
	/// Cash purchases need a balance strictly above the price, unlike CarBuyBtnClicked, so a
	/// balance equal to the price opens the shop.
	/// </summary>
	public void buyWheelClick()
	{
		if (WheelClickedNumber == 10) {
			print ("Purchase Wheel Hear  10 ");
			if (PluginManager.Instance) {
				PluginManager.Instance.PurchaseProduct (16, PluginManager.InAppPriceType.Normal);
			}
		}
		else if (WheelClickedNumber == 9) {
			print ("Purchase Wheel Hear 9");
			if (PluginManager.Instance) {
				PluginManager.Instance.PurchaseProduct (15, PluginManager.InAppPriceType.Normal);
			}
		} 
		else{
			if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) > WheelPrices [WheelClickedNumber]) {
				//Unlocked
				GameController.DeductCash (WheelPrices [WheelClickedNumber]);

				WheelUnlockedSucessfully ();

			} else {
				//Not Enough Cash
				show_StoreShopPage ("shop");
				print ("Not enough Cash");
			}
		}
	}

	/// <summary>
	/// Sets the flag for the clicked wheel and shows the apply button; the wheel is not applied
	/// until ApplyWheelClick.
	/// </summary>
	public void WheelUnlockedSucessfully()
	{
		int[] wheelsStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalWheelsUnlocked);
		wheelsStatus [WheelClickedNumber] = 1;
		RCC_PlayerPrefsX.SetIntArray (GamePrefs.totalWheelsUnlocked,wheelsStatus);
		CheckAllStatus_UI ();

		foreach (GameObject child in playerCarwheelsUI) {
			child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}
		playerCarwheelsUI [WheelClickedNumber].gameObject.transform.GetChild (3).gameObject.SetActive (true);
		CarWheelApplyBtn.gameObject.SetActive (true);
	}

	/// <summary>
	/// Saves the clicked wheel for this car. CheckAllStatus_UI then rebuilds the list and marks the
	/// saved entry.
	/// </summary>
	public void ApplyWheelClick()
	{
		RCC_PlayerPrefsX.SetInt ("selectedCarWheel_" + displayedCar,WheelClickedNumber);
		CheckAllStatus_UI ();
		// Reads the same key back through PlayerPrefs.GetInt to mark the entry.
		playerCarwheelsUI [PlayerPrefs.GetInt ("selectedCarWheel_" + displayedCar)].gameObject.transform.GetChild (3).gameObject.SetActive (true);
	}


	public GameObject CarSpoilerBuyBtn;
	public GameObject CarSpoilerPurchaseBtn;
	public GameObject CarSpoilerApplyBtn;



	/// <summary>
	/// Spoilers 9 and 10 go to products 17 and 18. Others cost cash from SpoilerPrices, under the
	/// same strict comparison as wheels.
	/// </summary>
	public void buySpoilerClick()
	{
		if (SpoilerClickedNumber == 10) {
			print ("Purchase Spoiler Hear  10 ");
			if (PluginManager.Instance) {
				PluginManager.Instance.PurchaseProduct (18, PluginManager.InAppPriceType.Normal);
			}
		}
		else if (SpoilerClickedNumber == 9) {
			print ("Purchase Spoiler Hear 9");
			if (PluginManager.Instance) {
				PluginManager.Instance.PurchaseProduct (17, PluginManager.InAppPriceType.Normal);
			}
		} 
		else{
			print ("---------------" + SpoilerPrices[SpoilerClickedNumber]);
			if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) > SpoilerPrices [SpoilerClickedNumber]) {
				//Unlocked
				GameController.DeductCash (SpoilerPrices [SpoilerClickedNumber]);

				SpoilerUnlockedSucessfully ();
			} else {
				//Not Enough Cash
				show_StoreShopPage ("shop");
				print ("Not enough Cash");
			}
		}
	}

	public void SpoilerUnlockedSucessfully()
	{
		int[] SpoilerStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalSpoilersUnlocked);
		SpoilerStatus [SpoilerClickedNumber] = 1;
		RCC_PlayerPrefsX.SetIntArray (GamePrefs.totalSpoilersUnlocked,SpoilerStatus);
		CheckAllStatus_UI ();

		foreach (GameObject child in playerCarSpoilersUI) {
			child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
		}
		playerCarSpoilersUI [SpoilerClickedNumber].gameObject.transform.GetChild (3).gameObject.SetActive (true);
		CarSpoilerApplyBtn.gameObject.SetActive (true);
	}

	public void ApplySpoilerClick()
	{
		RCC_PlayerPrefsX.SetInt ("selectedCarSpoiler_" + displayedCar,SpoilerClickedNumber);
		CheckAllStatus_UI ();
		playerCarSpoilersUI [PlayerPrefs.GetInt ("selectedCarSpoiler_" + displayedCar)].gameObject.transform.GetChild (3).gameObject.SetActive (true);
	}

	/// <summary>
	/// Rebuilds the wheel and spoiler rows from the unlock arrays and the displayed car's saved
	/// choices. In the help level only the cash label is updated.
	/// </summary>
	public void CheckAllStatus_UI()
	{
		if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel))
		{
			


			//Check Wheels
			CarWheelBuyBtn.gameObject.SetActive (false);
			CarWheelPurchaseBtn.gameObject.SetActive (false);
			CarWheelApplyBtn.gameObject.SetActive (false);
			foreach (GameObject child in playerCarwheelsUI) {
				child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
			}
			// The saved wheel index for this car must fall within playerCarwheelsUI. A key never
			// saved reads as 0.
			playerCarwheelsUI [PlayerPrefs.GetInt ("selectedCarWheel_" + displayedCar)].gameObject.transform.GetChild (3).gameObject.SetActive (true);

			//Check Spoilers
			CarSpoilerBuyBtn.gameObject.SetActive (false);
			CarSpoilerPurchaseBtn.gameObject.SetActive (false);
			CarSpoilerApplyBtn.gameObject.SetActive (false);
			foreach (GameObject child in playerCarSpoilersUI) {
				child.gameObject.transform.GetChild (3).gameObject.SetActive (false);
			}
			playerCarSpoilersUI [PlayerPrefs.GetInt ("selectedCarSpoiler_" + displayedCar)].gameObject.transform.GetChild (3).gameObject.SetActive (true);

		} //End Of Showhelpleve

		UpdateCashText();

		if (!RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {

			int[] wheelsStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalWheelsUnlocked);
			// Each row's child 1 gets an OWNED or LOCKED label, in English until
			// MenuPageHandler.multiLanguageDone is set, and child 2 shows only while the item is
			// locked. The status arrays must be at least as long as the UI arrays.
			for (int i = 0; i < playerCarwheelsUI.Length; i++) {
				if (wheelsStatus [i] == 1) {
					if (!MenuPageHandler.multiLanguageDone) {
						playerCarwheelsUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text ="OWNED";
					} else {
						playerCarwheelsUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text =string.Empty+ LanguageHandler.GetCurrentLanguageText ("OWNED");
					}
					playerCarwheelsUI [i].gameObject.transform.GetChild (2).gameObject.SetActive (false);
				} else {
					if (!MenuPageHandler.multiLanguageDone) {
						playerCarwheelsUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text = "LOCKED";
					} else {
						playerCarwheelsUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text =string.Empty+ LanguageHandler.GetCurrentLanguageText ("LOCKED");
					}
					playerCarwheelsUI [i].gameObject.transform.GetChild (2).gameObject.SetActive (true);
				}
			}

			int[] SpoilersStatus = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalSpoilersUnlocked);
			for (int i = 0; i < playerCarSpoilersUI.Length; i++) {
				if (SpoilersStatus [i] == 1) {
					if (!MenuPageHandler.multiLanguageDone) {
						playerCarSpoilersUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text = "OWNED";
					} else {
						playerCarSpoilersUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text = string.Empty+LanguageHandler.GetCurrentLanguageText ("OWNED");
					}
					playerCarSpoilersUI [i].gameObject.transform.GetChild (2).gameObject.SetActive (false);
				} else {
					if (!MenuPageHandler.multiLanguageDone) {
						playerCarSpoilersUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text = "LOCKED";
					} else {
						playerCarSpoilersUI [i].gameObject.transform.GetChild (1).GetComponent<Text> ().text = string.Empty+ LanguageHandler.GetCurrentLanguageText ("LOCKED");
					}
					playerCarSpoilersUI [i].gameObject.transform.GetChild (2).gameObject.SetActive (true);
				}
			}


			// The label counts one fewer than the owned entries and is rewritten on each owned
			// entry. With flags 1,0,1,1 it reads "2/10 OWNED". With none owned, the label keeps
			// its old text.
			wheelsOwned = 0;

			for (int i = 0; i < wheelsStatus.Length; i++) {
				if (wheelsStatus [i] == 1) {
					wheelsOwned++;
					totalWheelsOwnedTxt.text =string.Empty+ (wheelsOwned - 1) + "/10 "+LanguageHandler.GetCurrentLanguageText("OWNED");
				}
			}

			spoilersOwned = 0;

			for (int i = 0; i < SpoilersStatus.Length; i++) {
				if (SpoilersStatus [i] == 1) {
					spoilersOwned++;
					totalSpoilersOwnedTxt.text =string.Empty+ (spoilersOwned - 1) + "/10 "+LanguageHandler.GetCurrentLanguageText("OWNED");
				}
			}

			UpdateDefaultTyreImg ();
		}
	}


	/// <summary>
	/// True while a design page is open. backBtn_store reads it to decide which page escape leads
	/// to.
	/// </summary>
	bool accessOpen;


	/// <summary>
	/// My Profile button clic.
	/// </summary>
	public void MyProfile_BtnClick(){
		// Toggles on whether child 0 of the profile button is active in the hierarchy.
		if (!profile_Button.transform.GetChild (0).gameObject.activeInHierarchy) {
			ShowProfileHideMainScreen ();
		} else {
			ShowMainScreenHideProfile ();
		}
	}

	void ShowProfileHideMainScreen()
	{
		escapePage = "profile";
		profile_Button.transform.GetChild (0).gameObject.SetActive (true);
		settingsPage.gameObject.SetActive (true);
		CarUpgradeMainPage.gameObject.SetActive (false);
		CarUpgradeBtnsPage.gameObject.SetActive (false);
		if (SoundController.Instance) {
			SoundController.Instance.PlayPopupSound (PopupSoundType.PopupProfile);
			SoundController.Instance.PlayProfileAnimationSound ();
		}
	}

	void ShowMainScreenHideProfile()
	{
		escapePage = "mainscreen";
		profile_Button.transform.GetChild (0).gameObject.SetActive (false);
		settingsPage.gameObject.SetActive (false);
		CarUpgradeMainPage.gameObject.SetActive (true);
		CarUpgradeBtnsPage.gameObject.SetActive (true);
		if (SoundController.Instance) {
			SoundController.Instance.PlayPopupSound (PopupSoundType.PopupProfile);
	
		}
	}

	/// <summary>
	/// Closes the special event confirmation and reactivates this screen through mee.
	/// </summary>
	public void ShowMainScreenHideSpecialEvent()
	{

		escapePage = "mainscreen";
		conformationPannel.gameObject.SetActive (false);
		mee.transform.gameObject.SetActive (true);
	}



	/// <summary>
	/// Swaps the selection page for the upgrade page and moves the super car parent to its second
	/// position; backBtnClick_3 reverses this.
	/// </summary>
	public void upgradeBtnClick()
	{
		escapePage = "upgrade"; // set Path to upgrade Page
		backBtn_1.gameObject.SetActive (false);
		backBtn_2.gameObject.SetActive (false);
		CarSelPage.gameObject.SetActive (false);
		carUpgradeBar.gameObject.SetActive (false);
		iTween.MoveTo (SuperCarParent.gameObject, iTween.Hash ("position",SuperCarPos2.transform.localPosition, "easetype", iTween.EaseType.linear, "time", 0.25f,"islocal",true));

		backBtn_3.gameObject.SetActive (true);
		CarStrengthUpgrade.gameObject.SetActive (true);
		CarUpgradeMainPage.gameObject.SetActive (false);
		CarUpgradeBtnsPage.gameObject.SetActive (true);
	}




	/// <summary>
	/// "shop" slides the content to the shop position, and any other string slides it to the store
	/// position, over 0.5 s along x only.
	/// </summary>
	public void show_StoreShopPage(string str){
		
		escapePage = "shop"; // set path to shop page
		CarUpgradeMainPage.gameObject.SetActive (false);
		CarUpgradeBtnsPage.gameObject.SetActive (false);

		profile_Button.gameObject.SetActive (false);
		profile_Button.transform.GetChild (0).gameObject.SetActive (false);
		settingsPage.gameObject.SetActive (false);
		this.shopStorePage.gameObject.SetActive (true);

		Shop_backBtn.gameObject.SetActive (true);
		if (str == "shop") {
			iTween.MoveTo (StoreShopContent.transform.gameObject, iTween.Hash ("x", shopPosition.transform.position.x,
				"easetype", iTween.EaseType.linear, "time", 0.5f));
			print ("shop opened........" + this.shopStorePage.transform.position.x);
		} else {
			iTween.MoveTo (StoreShopContent.transform.gameObject, iTween.Hash ("x", storePosition.transform.position.x,
				"easetype", iTween.EaseType.linear, "time", 0.5f));
			print ("store opened........" + this.shopStorePage.transform.position.x);
		}
	}

	public void backBtn_store(){
		// Closing the shop returns to the design page while one is open; backBtnClick_2 clears
		// accessOpen when it closes.
		if (accessOpen) {
			escapePage = "access"; // set Path to access page
		} else {
			escapePage = "mainscreen"; // set Path to main menu
		}

		CarUpgradeMainPage.gameObject.SetActive (true);
		CarUpgradeBtnsPage.gameObject.SetActive (true);

		profile_Button.gameObject.SetActive (true);
		this.shopStorePage.gameObject.SetActive (false);

		Shop_backBtn.gameObject.SetActive (false);
	}

	/// <summary>
	/// Hides the header and the main page and sets the camera distance to 4.5; HideCarBtnClick
	/// restores 6.5.
	/// </summary>
	public void ViewCarBtnClick()
	{
		escapePage = "viewcar"; // set Path to viewcar Page
		viewCarBackBtn.gameObject.SetActive (true);
		CarUpgradeMainPage.gameObject.SetActive (false);
		Header.gameObject.SetActive (false);
		CameraSmoothFollowWithRotation.Instance.distance = 4.5f;
	}

	public void HideCarBtnClick()
	{
		escapePage = "mainscreen"; // set Path to top level page
		viewCarBackBtn.gameObject.SetActive (false);
		CarUpgradeMainPage.gameObject.SetActive (true);
		Header.gameObject.SetActive (true);
		CameraSmoothFollowWithRotation.Instance.distance = 6.5f;
	}




	/// <summary>
	/// Reads the color and car picked from ChangeColorOfCar's static fields. StaticCarNum is
	/// 1-based, so car 3 uses slot 2. The car's wrap key is reset to 0, then color pair N gives
	/// albedo from entry 0 and emission from entry 1. A color number outside 1 to 6 only resets the
	/// wrap.
	/// </summary>
	public void SaveCarColor()
	{
		int colorNum = ChangeColorOfCar.StaticColorNum;
		int carNum = ChangeColorOfCar.StaticCarNum;
		int carIndex = ChangeColorOfCar.StaticCarNum - 1;

		RCC_PlayerPrefsX.SetInt ("CarWrapTexture"+carNum,0);

		if (colorNum == 1) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_1[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_1[1]);
		} else if (colorNum == 2) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_2[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_2[1]);
		} else if (colorNum == 3) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_3[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_3[1]);
		} else if (colorNum == 4) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_4[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_4[1]);
		} else if (colorNum == 5) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_5[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_5[1]);
		} else if (colorNum == 6) {
			RCC_PlayerPrefsX.SetColor ("AlbedoColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_6[0]);
			RCC_PlayerPrefsX.SetColor ("EmissionColor" + carNum, mee.playerCarsArray [carIndex].GetComponent<SetCarDefaultColor> ().color_6[1]);
		}

		foreach (Transform child in ColorApplyBtns.transform) 
		{
			child.gameObject.SetActive (false);
		}
		if (SoundController.Instance) {
			SoundController.Instance.PlayPaintSound ();
		}
	}

	/// <summary>
	/// Seconds left on the vehicle countdown, set from the stored deadline in checkPlayBtnStatus.
	/// </summary>
	private float targetTimevalue;

	TimeSpan timeSpan;


	/// <summary>
	/// The countdown runs only while checkPlayBtnStatus has set startTimer.
	/// </summary>
	void Update()
	{
		if (startTimer) {

			targetTimevalue -= Time.deltaTime;

			// At zero the timed car is unlocked. Once the displayed car reads as unlocked,
			// checkPlayBtnStatus clears startTimer.
			if (targetTimevalue <= 0f) {

				int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
				if (CurrentTimerCar == 0) {
					totalCarsUnlocked [1] = 1;
				} else if (CurrentTimerCar == 1) {
					totalCarsUnlocked [2] = 1;
				}
				RCC_PlayerPrefsX.SetIntArray (GamePrefs.totalCarsUnlocked,totalCarsUnlocked);
				checkPlayBtnStatus (displayedCar);
			}
			// The countdown is rebuilt from the remaining seconds every frame. The hours include
			// the days, so 90000 seconds (25 h) shows as 25:00:00.
			timeSpan = TimeSpan.FromSeconds (targetTimevalue); 
			TimerText.text = string.Format ("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
		}
	}


	private int unlockCount;

	/// <summary>
	/// Counts entries equal to 1 in the car unlock array, read fresh on every access.
	/// </summary>
	public int UnlockedCarCount
	{
		get
		{
			unlockCount = 0;
			int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray (GamePrefs.totalCarsUnlocked);
			for (int i = 0; i < totalCarsUnlocked.Length; i++) {
			
				if (totalCarsUnlocked [i] == 1) {
					unlockCount++;
				}
			}
			return unlockCount;
		}
	}
}
