/*
 * Drives the multiplayer stage-select menu. It shows stage lock state and cash from saved prefs
 * and checks a chosen stage's bet against cash. On confirmation it deducts the bet, works out the
 * level number and loads that level's themed scene. Progress lives in RCC_PlayerPrefsX keys:
 * PlayerVsPlayerWinHear counts wins into level status and lead wins, and IncreaseLevel turns three
 * lead wins into the next stage. IncreaseLevel is reached through currentLevel whenever the main
 * screen is shown again. Scene changes go either through the asset-bundle loading scene or through
 * the loading page with SceneLoader.NextScene set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MultiplayerPageHandler : MonoBehaviour {

	/// <summary>
	/// Last enabled instance, assigned in OnEnable.
	/// </summary>
	public static MultiplayerPageHandler mee;

	public Text GameCashText;
	public Text totalWins;

	public Text PlayerRankText;
	public Text betAmountTxt;
	public Image RankPercent;

	public GameObject profile_Button;
	public GameObject settingsPage;
	public GameObject shopStorePage;
	public GameObject backBtn;
	public GameObject Shop_backBtn;

	public GameObject StoreShopContent;
	public GameObject shopPosition;
	public GameObject storePosition;

	public GameObject MultiplayerLevelSel;
	public GameObject conformPage;
	public GameObject connectingPlayer;

	/// <summary>
	/// Entry i goes with entry i of the saved MultiplayerStagesUnlocked array, and child 1 of each
	/// button is shown while that stage is not unlocked.
	/// </summary>
	public GameObject[] stage_Btns;
	/// <summary>
	/// Each entry needs an UpdateBetTxt component, because moveSeason calls UpdateAllHear on all of
	/// them after a stage advance.
	/// </summary>
	public GameObject[] seasonDetails;

	/// <summary>
	/// Indexed by stage number minus one, so stage 1 uses element 0.
	/// </summary>
	public int[] BuyMultiplayerStagePrices;

	private string currentPage = "mainscreen";
	public SwipeControl SwipeController;
	private int ShowMulLevel;
	public GameObject NoCash;

	/// <summary>
	/// Redraws stage buttons and cash from prefs each time the page is enabled and flags the coming
	/// game as multiplayer through GameController.IsMultiplayerLevel.
	/// </summary>
	void OnEnable()
	{
		mee = this;
		UpdateMultiplayerLevels();
		UpdateCashText();

		currentPage = "mainscreen";
		GameController.IsMultiplayerLevel = true;
	}

	void Start () {

		profile_Button.transform.GetChild(0).gameObject.SetActive(false);

		totalWins.text = LanguageHandler.GetCurrentLanguageText("Total Wins")+" : " + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerTotalWins);
		

		// Runs currentLevel 0.1 s later, which positions the swipe control and then checks for a
		// finished season.
		Invoke("currentLevel", 0.1f);
	}

	/// <summary>
	/// Maps the saved stage number to a zero-based swipe index capped at 5: stage 3 gives 2, while
	/// stage 7 or above gives 5, the same as stage 6. It then calls IncreaseLevel, so a season
	/// finished in the last match is applied here.
	/// </summary>
	void currentLevel()
	{
		if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) >= 7) {

			print ("11111111111111111");

			SwipeController.currentValue = 5;
		} else {

			print ("22222222222222222");

			SwipeController.currentValue = RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) - 1;
		}

		IncreaseLevel();
	}

	/// <summary>
	/// Acts only when lead wins equal exactly 3. It clears lead wins and level status, raises the
	/// stage number and marks the new stage unlocked at index newStage - 1. For example, stage 2
	/// becomes 3 and element 2 is set to 1, so the stored array must have an entry at that index.
	/// </summary>
	void IncreaseLevel() {
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerOppLeadWins) == 3) {

			print("Season Completed..............");

			RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerOppLeadWins, 0);
			RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerLevelStatus, 0);

			RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerStageNum, RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum) + 1);
			int[] tempArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.MultiplayerStagesUnlocked);					
			tempArray [RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum) - 1] = 1;		
			RCC_PlayerPrefsX.SetIntArray(GamePrefs.MultiplayerStagesUnlocked, tempArray);

			UpdateMultiplayerLevels();
			UpdateCashText();

			currentPage = "mainscreen";
			GameController.IsMultiplayerLevel = true;

			// moveSeason runs 2 s later and repeats the swipe mapping with the raised stage
			// number, so the swipe moves to the new stage after the reset.
			Invoke ("moveSeason", 2);
		}
	}

	void moveSeason() {
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum) >= 7) {
			SwipeController.currentValue = 5;
		} else {
			SwipeController.currentValue = RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum) - 1;
		}

		for(int i=0;i< seasonDetails.Length;i++){
			seasonDetails [i].transform.GetComponent<UpdateBetTxt> ().UpdateAllHear();
		}
	}

	/// <summary>
	/// Shows rank and rank progress, where a saved 40 fills 0.4 of RankPercent. It then tweens the
	/// cash label from the number it currently shows to the saved cash over 1 s.
	/// </summary>
	public void UpdateCashText () {
		PlayerRankText.text = ""+ RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerRank);
		RankPercent.fillAmount = RCC_PlayerPrefsX.GetInt (GamePrefs.PlayerNextRankPercent) / 100f;
		// The cash label must hold a plain integer, since int.Parse throws FormatException on
		// anything else, an empty label included.
		int oldcash = int.Parse(GameCashText.text);
		int newcash = RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH);
		// iTween calls updateText on this object while the value eases from old to new cash, so
		// the label counts rather than jumps.
		iTween.ValueTo(gameObject, iTween.Hash("from", oldcash, "to", newcash, "time", 1f, "delay", 0f, "onupdatetarget", this.gameObject, "onupdate", "updateText", "easetype", iTween.EaseType.easeOutQuad));
	}

	void updateText(int newValue) {
		GameCashText.text = ""+newValue;
	}

	/// <summary>
	/// Child 0 of the profile button marks the profile view as open, so its active state decides
	/// which way the click toggles.
	/// </summary>
	public void MyProfile_BtnClick () {
		print ("MyProfile Btn Clicked");
		if (!profile_Button.transform.GetChild (0).gameObject.activeInHierarchy) {
			ShowProfileHideMainScreen ();
		}
		else {
			ShowMainScreenHideProfile ();
		}
	}

	/// <summary>
	/// Level status stops at 6. The first boss win (status 5 to 6) and each one after it count
	/// toward lead wins, which stop at 3.
	/// </summary>
	public void PlayerVsPlayerWinHear () {
		// Only counters change here, and the stage advance happens later in IncreaseLevel.
		// Example: status 5 with no lead wins becomes status 6 with one lead win after a win, and
		// two more wins reach three.
		RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerTotalWins, RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerTotalWins) + 1);

		if (RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerLevelStatus) < 6) {
			RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerLevelStatus, RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerLevelStatus) + 1);
		}

		if (RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerLevelStatus) == 6 && RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerOppLeadWins) < 3) {
			RCC_PlayerPrefsX.SetInt (GamePrefs.MultiplayerOppLeadWins, RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerOppLeadWins)+1);
		}

		print ("MultiplayerStageNum    --------: " + RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum));
		print ("MultiplayerLevelStatus --------: " + RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerLevelStatus));
		print ("MultiplayerOppLeadWins    --------: " + RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerOppLeadWins));
	}

	/// <summary>
	/// Opens profile and settings, hides stage select and moves the swipe control to the last stage
	/// button index.
	/// </summary>
	void ShowProfileHideMainScreen () {
		currentPage = "profile";
		profile_Button.transform.GetChild (0).gameObject.SetActive (true);
		settingsPage.gameObject.SetActive (true);

		SwipeController.currentValue = stage_Btns.Length - 1;

		MultiplayerLevelSel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Reverses ShowProfileHideMainScreen and reschedules currentLevel so the swipe returns to the
	/// saved stage.
	/// </summary>
	void ShowMainScreenHideProfile () {
		currentPage = "mainscreen";
		profile_Button.transform.GetChild (0).gameObject.SetActive (false);
		settingsPage.gameObject.SetActive (false);
		Invoke("currentLevel", 0.1f);
		MultiplayerLevelSel.gameObject.SetActive (true);

		SwipeControl.mee.startValue = 9;
	}

	/// <summary>
	/// Hides child 1 where the saved entry is 1 and shows it otherwise. The saved array needs at
	/// least stage_Btns.Length entries, or indexing throws.
	/// </summary>
	void UpdateMultiplayerLevels()
	{
		int[] tempArray = RCC_PlayerPrefsX.GetIntArray (GamePrefs.MultiplayerStagesUnlocked);

		for (int i = 0; i < stage_Btns.Length; i++) {
			if (tempArray [i] == 1) {
				stage_Btns [i].transform.GetChild (1).gameObject.SetActive (false);
			} else {
				stage_Btns [i].transform.GetChild (1).gameObject.SetActive (true);
			}
		}
		UpdateCashText ();
	}

	/// <summary>
	/// Leaves for the upgrade page. With asset bundles, the target goes to AssetBundleSceneManager
	/// and its loading scene; otherwise the loading page opens with SceneLoader.NextScene naming
	/// the target.
	/// </summary>
	public void Back_BtnClick()
	{
		print("Back Btn Clicked");
		MultiplayerLevelSel.gameObject.SetActive(false);
		if (MenuPageHandler.LoadFrom_AssetBundles) {			//			ASSET_BUNDLES

			AssetBundleSceneManager.SetSceneName (AllSceneNames.UpgradePage);
			SceneManager.LoadScene ("AssetBundleSceneLoading");

		} else {
			SceneManager.LoadScene (AllSceneNames.LoadingPage);
			// SceneManager.LoadScene takes effect on the next frame, so this assignment still
			// comes before SceneLoader.Start reads NextScene.
			SceneLoader.NextScene = AllSceneNames.UpgradePage;
		}
	}

	public void conformPage_CloseBtn()
	{
		currentPage = "mainscreen";
		conformPage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restores the main screen after the shop: it swaps the two back buttons, shows stage select
	/// and the profile button, and reschedules currentLevel.
	/// </summary>
	public void Back_BtnClick_Shop()
	{
		currentPage = "mainscreen";
		Invoke("currentLevel", 0.1f);
		shopStorePage.gameObject.SetActive(false);
		Shop_backBtn.gameObject.SetActive(false);
		backBtn.gameObject.SetActive(true);
		MultiplayerLevelSel.gameObject.SetActive(true);

		print("Back Btn Clicked");
		profile_Button.gameObject.SetActive(true);
	}

	/// <summary>
	/// The string "shop" slides StoreShopContent to shopPosition's x, and any other string slides
	/// it to storePosition's x, both linearly over 0.5 s. Profile, settings and stage select are
	/// hidden first.
	/// </summary>
	public void show_StoreShopPage(string str)
	{
		currentPage = "shop";
		profile_Button.gameObject.SetActive(false);
		profile_Button.transform.GetChild (0).gameObject.SetActive (false);
		settingsPage.gameObject.SetActive (false);
		SwipeController.currentValue = stage_Btns.Length - 1;

		shopStorePage.gameObject.SetActive (true);
		Shop_backBtn.gameObject.SetActive (true);
		backBtn.gameObject.SetActive(false);

		MultiplayerLevelSel.gameObject.SetActive (false);

		if (str == "shop") {
			iTween.MoveTo(StoreShopContent.transform.gameObject,iTween.Hash("x", shopPosition.transform.position.x, "easetype", iTween.EaseType.linear, "time", .5f));
			print("shop opened........"+shopStorePage.transform.position.x);
		}
		else {
			iTween.MoveTo(StoreShopContent.transform.gameObject,iTween.Hash("x", storePosition.transform.position.x, "easetype", iTween.EaseType.linear, "time", .5f));
			print("store opened........"+shopStorePage.transform.position.x);
		}
	}

	public void Facebook_BtnClick()
	{
		print("Facebook Btn Clicked");
	}

	/// <summary>
	/// StageNum is one-based, and bet amounts are read at StageNum - 1. currentStage_MP is stored
	/// even when cash is short, and a bet equal to the cash is accepted.
	/// </summary>
	public void MultiplayerLevelBtn(int StageNum)
	{
		GameController.currentStage_MP = StageNum;
		print(GameController.BetAmount_AllStages[StageNum-1]+"------------"+RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH)+"  :  Selected Level Number..........."+StageNum);

		if (GameController.BetAmount_AllStages [StageNum - 1] <= RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH)) {
			currentPage = "betConform";
			betAmountTxt.text = ""+GameController.BetAmount_AllStages [StageNum - 1];

			// Integer Random.Range excludes the upper bound, so the opponent count is 1 to 4.
			GameController.MultiPlayersCount = Random.Range (1, 5);
			print ("MULTIPLAYER CONNECTED PLAYERS :  "+GameController.MultiPlayersCount);

			conformPage.gameObject.SetActive(true);
		}
		else {
			print("Cash Not available");
			NoCash.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Charges the selected stage's bet, then builds a global level number from the saved stage and
	/// level status rather than from the selected stage.
	/// </summary>
	public void conformBetBtn()
	{
		GameController.DeductCash (GameController.BetAmount_AllStages [GameController.currentStage_MP - 1] );
		UpdateCashText();

		// Each saved stage owns six levels: the result is status + 1 + 6 × (stage - 1), capped at
		// 6 × stage. Stage 3 with status 2 gives 15, and status 6 gives 19, capped to 18. A saved
		// stage outside 1 to 6 leaves currentLevel_MP unchanged.
		int temp_MP_level = RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerLevelStatus)+1;

		print ("******************"+RCC_PlayerPrefsX.GetInt (GamePrefs.MultiplayerStageNum));

		if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 1) {
			GameController.currentLevel_MP = temp_MP_level;
			if (GameController.currentLevel_MP >= 6) {
				GameController.currentLevel_MP = 6;
			}
		} else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 2) {
			GameController.currentLevel_MP = temp_MP_level + 6;
			if (GameController.currentLevel_MP >= 12) {
				GameController.currentLevel_MP = 12;
			}
		} else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 3) {
			GameController.currentLevel_MP = temp_MP_level + 12;
			if (GameController.currentLevel_MP >= 18) {
				GameController.currentLevel_MP = 18;
			}
		} else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 4) {
			GameController.currentLevel_MP = temp_MP_level + 18;
			if (GameController.currentLevel_MP >= 24) {
				GameController.currentLevel_MP = 24;
			}
		} else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 5) {
			GameController.currentLevel_MP = temp_MP_level + 24;
			if (GameController.currentLevel_MP >= 30) {
				GameController.currentLevel_MP = 30;
			}
		} else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 6) {
			GameController.currentLevel_MP = temp_MP_level + 30;
			if (GameController.currentLevel_MP >= 36) {
				GameController.currentLevel_MP = 36;
			}
		}

		print ("temp_MP_level =========: " + temp_MP_level);

		openGamePlay ();
	}

	/// <summary>
	/// chooseTheme_PvP, read at currentLevel_MP - 1, picks the scene: 1 Day_1, 2 Day_2, 3 Night_1,
	/// 4 Day_ICE. Any other value loads nothing, and each scene uses the same two loading routes as
	/// Back_BtnClick.
	/// </summary>
	public void openGamePlay()
	{
		print ("-------------------------" + GameController.currentLevel_MP);

		if (MenuPageHandler.chooseTheme_PvP [GameController.currentLevel_MP - 1] == 1) {
			if (MenuPageHandler.LoadFrom_AssetBundles) {			//			ASSET_BUNDLES

				AssetBundleSceneManager.SetSceneName (AllSceneNames.GamePage_Day_1);
				SceneManager.LoadScene ("AssetBundleSceneLoading");

			} else {
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene = AllSceneNames.GamePage_Day_1;
			}
		} else if (MenuPageHandler.chooseTheme_PvP [GameController.currentLevel_MP - 1] == 2) {
			if (MenuPageHandler.LoadFrom_AssetBundles) {			//			ASSET_BUNDLES

				AssetBundleSceneManager.SetSceneName (AllSceneNames.GamePage_Day_2);
				SceneManager.LoadScene ("AssetBundleSceneLoading");

			} else {
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene = AllSceneNames.GamePage_Day_2;
			}
		} else if (MenuPageHandler.chooseTheme_PvP [GameController.currentLevel_MP - 1] == 3) {
			if (MenuPageHandler.LoadFrom_AssetBundles) {			//			ASSET_BUNDLES

				AssetBundleSceneManager.SetSceneName (AllSceneNames.GamePage_Night_1);
				SceneManager.LoadScene ("AssetBundleSceneLoading");

			} else {
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene = AllSceneNames.GamePage_Night_1;
			}
		} else if (MenuPageHandler.chooseTheme_PvP [GameController.currentLevel_MP - 1] == 4) {
			if (MenuPageHandler.LoadFrom_AssetBundles) {			//			ASSET_BUNDLES

				AssetBundleSceneManager.SetSceneName (AllSceneNames.GamePage_Day_ICE);
				SceneManager.LoadScene ("AssetBundleSceneLoading");

			} else {
				SceneManager.LoadScene (AllSceneNames.LoadingPage);
				SceneLoader.NextScene = AllSceneNames.GamePage_Day_ICE;
			}
		}
	}

	public void connectingPlayersClose()
	{
		currentPage = "mainscreen";
		connectingPlayer.gameObject.SetActive(false);
	}

	/// <summary>
	/// index is one-based for both the price and the unlock array, and cash equal to the price is
	/// enough. The unlock is saved after the deduction, and UpdateMultiplayerLevels then redraws
	/// buttons and cash.
	/// </summary>
	public void buyMP_StageBtnClick(int index) {
		if (RCC_PlayerPrefsX.GetInt (GamePrefs.GAME_CASH) >= BuyMultiplayerStagePrices [index - 1]) {

			int[] tempArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.MultiplayerStagesUnlocked);					
			tempArray [index - 1] = 1;											
			GameController.DeductCash (BuyMultiplayerStagePrices [index - 1] );
			RCC_PlayerPrefsX.SetIntArray(GamePrefs.MultiplayerStagesUnlocked, tempArray);
			UpdateMultiplayerLevels ();
		}
		else {
			print("No Cash..............");
			NoCash.gameObject.SetActive(true);
		}
	}

	void Update() {

	}
}
