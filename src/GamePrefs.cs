/*
 * Gathers the PlayerPrefs key strings under which the game saves progress, settings, per-car stats
 * and achievements, plus a GameCash property over the cash key. The string values, not the field
 * names, are what is stored, so editing a value leaves data saved under the old key unread.
 * Per-car entries such as the upgrade levels and the AllCar stats hold int arrays that
 * IncreaseCarStrength reads and writes through RCC_PlayerPrefsX, indexed by the displayed car.
 * Setting GameCash saves the amount and then asks each of four menu handlers that currently has an
 * instance to refresh its cash text.
 */
using UnityEngine;

public class GamePrefs : MonoBehaviour
{

	public static string totalSeasonsUnlocked = "totalSeasonsUnlocked";
	/// <summary>
	/// IncreaseCarStrength reads this key directly through RCC_PlayerPrefsX.GetInt, and the
	/// GameCash property below uses it too, so both paths share one stored value.
	/// </summary>
	public static string GAME_CASH = "GameCash";

//	 owned cars********************************
	public static string SelectedCar = "selectedCar";
	public static string totalCarsUnlocked = "totalCarsUnlocked";

	public static string totalWheelsUnlocked = "totalWheelsUnlocked";
	public static string totalSpoilersUnlocked = "totalSpoilersUnlocked";

	public static string totalSuperCarsUnlocked = "totalSuperCarsUnlocked";


//	*******************************************************************

//	*******public static variables to save game settings..**************************

	public static string MusicStatus = "MusicStatus";
	public static string SoundStatus = "SoundStatus";
	public static string ControlsStatus = "ControlsStatus";
	public static string SelectedLanguage = "SelectedLanguage";

	public static string PlayerName = "PlayerName";
	
	//*****************singleplayer levels*****************
	
	public static string SeasonLevels_1 = "SeasonLevels_1";
	public static string SeasonLevels_2 = "SeasonLevels_2";
	public static string SeasonLevels_3 = "SeasonLevels_3";
	public static string SeasonLevels_4 = "SeasonLevels_4";
	
	public static string SeasonLevelStars_1 = "SeasonLevelStars_1";
	public static string SeasonLevelStars_2 = "SeasonLevelStars_2";
	public static string SeasonLevelStars_3 = "SeasonLevelStars_3";
	public static string SeasonLevelStars_4 = "SeasonLevelStars_4";
	
	//*******multiplayer scene stages***unlocked***************
	public static string MultiplayerStagesUnlocked = "MultiplayerStagesUnlocked";
	public static string MultiplayerStageNum = "MultiplayerStageNum";
	public static string MultiplayerLevelStatus = "MultiplayerLevelStatus";
	public static string MultiplayerTotalWins = "MultiplayerTotalWins";
	public static string MultiplayerOppLeadWins = "MultiplayerOppLeadWins";
	
	
	//*******Strength Ints For All Cars*********first get them all**********************
	public static string carsUpgradeLevel_Acc = "carsUpgradeLevel_Acc"; //0 = no Upgradelevel / 1 = 1 Upgradelevel   / 2 or 3
	public static string carsUpgradeLevel_Speed = "carsUpgradeLevel_Speed"; //0 = no Upgradelevel / 1 = 1 Upgradelevel   / 2 or 3
	public static string carsUpgradeLevel_Handling = "carsUpgradeLevel_Handling"; //0 = no Upgradelevel / 1 = 1 Upgradelevel   / 2 or 3
	public static string carsUpgradeLevel_Nitro = "carsUpgradeLevel_Nitro"; //0 = no Upgradelevel / 1 = 1 Upgradelevel   / 2 or 3

	/// <summary>
	/// Each stat has a current array and a matching max array, and the upgrade panel shows them for
	/// the displayed car as "current / max".
	/// </summary>
	public static string AllCarSpeeds = "AllCarSpeeds";
	public static string AllCarMaxSpeeds = "AllCarMaxSpeeds";

	public static string AllCarAcc = "AllCarAcc";
	public static string AllCarMaxAcc = "AllCarMaxAcc";

	public static string AllCarHandl = "AllCarHandl";
	public static string AllCarMaxHandl = "AllCarMaxHandl";

	public static string AllCarNitro = "AllCarNitro";
	public static string AllCarMaxNitro = "AllCarMaxNitro";

	/// <summary>
	/// Each nitro upgrade lowers the displayed car's entry by 5, so this value falls while
	/// AllCarNitro rises.
	/// </summary>
	public static string AllCarNitroConsumption = "AllCarNitroConsumption";

	/// <summary>
	/// The saved key is spelled "Acceletation"; the garage adds to this array when acceleration is
	/// bought.
	/// </summary>
	public static string AllCarAcceleration = "AllCarAcceletation";
	/// <summary>
	/// Handling also has two arrays: AllCarHandl is the shown stat and gains 5 per upgrade, while
	/// AllCarHandling gains 2000 per upgrade.
	/// </summary>
	public static string AllCarHandling = "AllCarHandling";



//	 *****************non visible Achivements*****************

	public static string PlayerRank = "PlayerRank"; 
	public static string PlayerNextRankPercent = "PlayerNextRankPercent";
	
	//*****************multiplayer levels*****************
	
	public static string OverAllLevelsWon = "OverAllLevelsWon";
	public static string OverAllLevelsLost = "OverAllLevelsLost";
	public static string OverAllAcchivementsUnlocked = "OverAllAcchivementsUnlocked";
	
	//***********************************************************************
	public static string SuperCarSelected = "SuperCarSelected";
	
	
	
	//*********save achievements progress prefs*************************
	public static string SuperCarNumber="SuperCarIndex";
	/// <summary>
	/// Achievement entries come in pairs, a level key and a _Percent key beside it.
	/// </summary>
	public static string DriftLevel ="DriftLevel";
	public static string DriftLevel_Percent ="DriftLevel_Percent";
	
	public static string NitroLevel ="NitroLevel";
	public static string NitroLevel_Percent ="NitroLevel_Percent";
	
	public static string CheckPointLevel ="CheckPointLevel";
	public static string CheckPointLevel_Percent ="CheckPointLevel_Percent";
	
	public static string PlayedLevels ="PlayedLevels";
	public static string PlayedLevels_Percent ="PlayedLevels_Percent";

	public static string ReachFirstLevel ="ReachFirstLevel";
	public static string ReachFirstLevel_Percent ="ReachFirstLevel_Percent";

	public static string WinMultiplayerLevel ="WinMultiplayerLevel";
	/// <summary>
	/// The stored key is "WinMultiplayer_Percent", without "Level", unlike the field name, so code
	/// should reach it through this field and not rebuild the string.
	/// </summary>
	public static string WinMultiplayerLevel_Percent ="WinMultiplayer_Percent";
	
	public static string DrumsLevel ="DrumsLevel";
	public static string DrumsLevel_Percent ="DrumsLevel_Percent";
	
	public static string VlcLevel ="VlcLevel";
	public static string VlcLevel_Percent ="VlcLevel_Percent";

	public static string GetStarsLevel ="GetStarsLevel";

	public static string WheelsLevel ="WheelsLevel";
	public static string SpoilersLevel ="SpoilersLevel";
	public static string WrapsLevel ="WrapsLevel";

	public static string OverAllWrapsUnlocked ="OverAllWrapsUnlocked";

	public static string CarsLevel ="CarsLevel";


	//*******unlock Modes on home page...***********
	
	public static string UnlockMatch="UnlockMatch";
	public static string UnlockClash="UnlockClash";
	public static string UnlockSeries="UnlockSeries";
	public static string UnlockChallenge="UnlockChallenge";
	public static string UnlockTournament="UnlockTournament";
	
	public static string UnlockSeason2="UnlockSeason2";
	public static string UnlockSeason3="UnlockSeason3";
	public static string UnlockSeason4="UnlockSeason4";

	//******Player Reputation Levels******
	public static string PlayerReputationLevel="PlayerMissionLevel";

//	*********SuperCar Cards Data*********
	public static string SuperCarCardsData="SuperCarCardsData";
	public static string SuperCarLevel="SuperCarLevel";
	public static string ShowHelpLevel = "ShowHelpLevel";


	public static int GameCash
	{
		// When nothing has been saved yet, the read returns 0.
		get {return PlayerPrefs.GetInt (GAME_CASH, 0);}
		set {
			// The amount is saved before the refreshes, so any handler that reads the saved cash
			// sees the new value.
			PlayerPrefs.SetInt (GAME_CASH, value);
			// A handler is refreshed only if its static instance is set; Unity's object bool check
			// is false for null and for destroyed objects, so absent pages are skipped.
			if (MenuPageHandler.Instance)
				MenuPageHandler.Instance.UpdateCashText ();
			if (LevelSelectionHandler.mee)
				LevelSelectionHandler.mee.UpdateCashText ();
			if (carSelectionHandler.mee)
				carSelectionHandler.mee.UpdateCashText ();
			if (MultiplayerPageHandler.mee)
				MultiplayerPageHandler.mee.UpdateCashText ();
		}
	}
}
