using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The race's controller, on the kept play UI, and the game's shared state between scenes.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController mee;

	public static int currentLevel = 1;
	public static int currentLevel_MP = 1;
	public static int currentSeason = 1;
	public static int currentStage_MP = 1;
	public static int playerFinalRank_Common;
	public static int PlayerCarRank = 1;
	public static float PlayerCarSpeed;
	public static bool IsMultiplayerLevel;
	public static bool LevelCompletBool;
	public static bool LevelFailedBool;
	public static bool TimeUp_CheckPointLevel;
	public static bool HelpLevelPlaying;
	public static bool stopCamAfterLC;
	// The level selection's PvP pages race one opponent and never set this.
	public static int MultiPlayersCount = 1;

	public static int[] BetAmount_AllStages = { 500, 1000, 2500, 5000, 10000, 20000 };
	public static int[] WinAmount_AllStages = { 1000, 2000, 5000, 10000, 20000, 40000 };
	public static int[] BonusAmount_AllStages = { 100, 250, 500, 1000, 2500, 5000 };
	public static List<int> OpponentFinalNames = new List<int> ();

	/// <summary>
	/// The garage saves the car 0-based; the player car prefabs are numbered from 1.
	/// </summary>
	public static int currentCar {
		get { return RCC_PlayerPrefsX.GetInt (GamePrefs.SelectedCar) + 1; }
	}

	public bool ActivateAllCars;
	public GameObject[] AllLevels;
	public List<GameObject> TotalRacingCars = new List<GameObject> ();
	public List<GameObject> TotalCarsPointers = new List<GameObject> ();
	public List<float> allCarsTime = new List<float> ();
	public GameObject playerCarRef;
	public int totalCarsInRace;

	public Text[] PlayerTime;
	public Text CountDownTimerTxt, CollectedCheckpointsTxt, TotalCheckpointsTxt, EleminatedTxt, PositionTxt;
	public GameObject Rcc_Camera, MainCameraReference, MobileButtons, checkpointsIcon, EleminatedBg, TimeAdded;
	public GameObject RaceResultsPage, CheckPointResultsPage, TimerResultsPage, SpecialEventFailPage, LevelFailedPage;
	public GameObject RaceRewardsPage, PlayerLevelPage, ClaimRewardsPage, UpgradePopup, SpecialCarCardPopup;

	public static void AddCash (int amount) {
		GamePrefs.GameCash += amount;
	}

	public static void DeductCash (int amount) {
		GamePrefs.GameCash -= amount;
	}

	void Awake () {
		mee = this;
		// The kept UI outlives the race: a page left open would open again, with this race's data, at the next start.
		SceneManager.sceneLoaded += (scene, mode) => HidePages ();
	}

	void HidePages () {
		foreach (GameObject page in new GameObject[] { RaceResultsPage, CheckPointResultsPage, TimerResultsPage, SpecialEventFailPage,
			LevelFailedPage, RaceRewardsPage, PlayerLevelPage, ClaimRewardsPage, UpgradePopup, SpecialCarCardPopup, EleminatedBg, TimeAdded })
			page.SetActive (false);
	}

	/// <summary>
	/// Starts the race of the theme scene just loaded. The scene keeps its levels, inactive and in
	/// level order, under a root object named "AllLevels".
	/// </summary>
	public void OnEnableItNow () {
		LevelCompletBool = false;
		LevelFailedBool = false;
		TimeUp_CheckPointLevel = false;
		ActivateAllCars = false;
		allCarsTime.Clear ();
		TotalRacingCars.Clear ();
		TotalCarsPointers.Clear ();
		foreach (Text t in PlayerTime)
			t.text = "";

		Transform levels = GameObject.Find ("AllLevels").transform;
		AllLevels = new GameObject[levels.childCount];
		for (int i = 0; i < AllLevels.Length; i++)
			AllLevels [i] = levels.GetChild (i).gameObject;

		// The level's LevelController places the cars and registers them in its Awake.
		AllLevels [(IsMultiplayerLevel ? currentLevel_MP : currentLevel) - 1].SetActive (true);
		playerCarRef = LevelController.mee.playerCarCreated;
		totalCarsInRace = TotalRacingCars.FindAll (c => c.activeInHierarchy).Count;
	}

	void Update () {
		// Nothing to follow until a race has placed the player's car, nor once its scene is gone.
		if (!playerCarRef)
			return;
		foreach (GameObject car in TotalRacingCars) {
			CarDetails details = car.GetComponent<CarDetails> ();
			if (details.CanRunTimer && ActivateAllCars)
				details.MyTimeIs += Time.deltaTime;
		}
		// Once the result is out the player's rank is the finishing position CheckLevelStatus set.
		if (LevelCompletBool || LevelFailedBool)
			return;

		List<GameObject> racing = TotalRacingCars.FindAll (c => c.activeInHierarchy);
		foreach (GameObject car in racing)
			car.GetComponent<CarDetails> ().UpdateProgress ();
		racing.Sort ((a, b) => {
			Player pa = a.GetComponent<CarDetails> ().progress, pb = b.GetComponent<CarDetails> ().progress;
			return pa.activeWaypointIndex != pb.activeWaypointIndex ? pb.activeWaypointIndex.CompareTo (pa.activeWaypointIndex) : pa.distanceToWaypoint.CompareTo (pb.distanceToWaypoint);
		});
		for (int i = 0; i < racing.Count; i++)
			racing [i].GetComponent<CarDetails> ().MyRank_Number = i + 1;

		CarDetails player = playerCarRef.GetComponent<CarDetails> ();
		PlayerCarRank = player.MyRank_Number;
		// Metres per second to km/h, the unit of the speed band.
		PlayerCarSpeed = playerCarRef.GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;
		RCC_UIDashboardDisplay.mee.Car_GameTime.text = player.MyTimeIs.ToString ("0.00");
		PositionTxt.text = PlayerCarRank + "/" + racing.Count;
	}

	/// <summary>
	/// The player has crossed the finish: the finishing position is the rank.
	/// </summary>
	public void CheckLevelStatus () {
		PlayerCarRank = allCarsTime.Count;
		if (LevelController.mee.CheckpointsCollectionLevel && LevelController.mee.totalCollectedCheckPoints < LevelController.mee.totalCheckPoints)
			LevelFailed ();
		else
			LevelCompleted ();
	}

	public void LevelCompleted () {
		LevelCompletBool = true;
		if (LevelController.mee.CheckpointsCollectionLevel) {
			// Every checkpoint collected is a first place; the reward page ranks no other way.
			playerFinalRank_Common = 1;
			CheckPointResultsPage.SetActive (true);
		} else if (LevelController.mee.TimerLevel) {
			TimerResultsPage.SetActive (true);
			LevelController.mee.showTimeinLC ();
		} else {
			RaceResultsPage.SetActive (true);
		}
		if (SoundController.Instance)
			SoundController.Instance.PlayLevelCompleteMusic ();
	}

	public void LevelFailed () {
		LevelFailedBool = true;
		// The checkpoint page tells a time-out from missed checkpoints and shows the ad on Next.
		if (LevelController.mee.CheckpointsCollectionLevel) {
			CheckPointResultsPage.SetActive (true);
			return;
		}
		if (MenuPageHandler.SpecialEventPlaying)
			SpecialEventFailPage.SetActive (true);
		else
			LevelFailedPage.SetActive (true);
		if (PluginManager.Instance)
			PluginManager.Instance.ShowLevelFailedInterstitialAd ();
	}

	/// <summary>
	/// The claim button on the last page of a won race.
	/// </summary>
	public void ClaimRewardsBtnClicked () {
		if (IsMultiplayerLevel) {
			// The rule lives on the multiplayer page, which is not in this scene; it uses no
			// state of the page.
			new MultiplayerPageHandler ().PlayerVsPlayerWinHear ();
		} else if (RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {
			RCC_PlayerPrefsX.SetBool (GamePrefs.ShowHelpLevel, false);
		} else if (MenuPageHandler.SpecialEventPlaying) {
			// A won special event earns a card of the super car being collected; the popup's Next leads out.
			int[] cards = RCC_PlayerPrefsX.GetIntArray (GamePrefs.SuperCarCardsData);
			int superCar = RCC_PlayerPrefsX.GetInt (GamePrefs.SuperCarLevel) - 1;
			cards [superCar] = Mathf.Min (cards [superCar] + 1, 8);
			RCC_PlayerPrefsX.SetIntArray (GamePrefs.SuperCarCardsData, cards);
			carSelectionHandler.SuperCarCardUnlockedAnim = true;
			ClaimRewardsPage.SetActive (false);
			SpecialCarCardPopup.SetActive (true);
			return;
		} else {
			int season = (currentLevel - 1) / 10 + 1, level = (currentLevel - 1) % 10;
			int[] stars = RCC_PlayerPrefsX.GetIntArray ("SeasonLevelStars_" + season);
			if (4 - playerFinalRank_Common > stars [level]) {
				stars [level] = 4 - playerFinalRank_Common;
				RCC_PlayerPrefsX.SetIntArray ("SeasonLevelStars_" + season, stars);
			}
			int[] levels = RCC_PlayerPrefsX.GetIntArray ("SeasonLevels_" + season);
			if (level + 1 < levels.Length) {
				levels [level + 1] = 1;
				RCC_PlayerPrefsX.SetIntArray ("SeasonLevels_" + season, levels);
			}
		}
		ExitRaceBtnClicked ();
	}

	/// <summary>
	/// Leaves the race: the special event returns to the menu, the others to level selection.
	/// </summary>
	public void ExitRaceBtnClicked () {
		if (MenuPageHandler.SpecialEventPlaying) {
			MenuPageHandler.SpecialEventPlaying = false;
			LoadThroughLoadingPage (AllSceneNames.MenuPage);
		} else {
			LoadThroughLoadingPage (AllSceneNames.LevelSelectionPage);
		}
	}

	public void UpgradeBtnClicked () {
		LoadThroughLoadingPage (AllSceneNames.UpgradePage);
	}

	void LoadThroughLoadingPage (string scene) {
		SceneManager.LoadScene (AllSceneNames.LoadingPage);
		SceneLoader.NextScene = scene;
	}
}
