/*
 * Drives the level-selection menu. On Awake it recomputes star totals and season unlocks from
 * saved prefs, refreshes the rank and cash display, then opens the multiplayer (PvP) panel, a
 * season's level grid or the season picker. Two string fields track navigation: currentPage holds
 * the screen beneath any overlay, and escapePage holds the screen or overlay opened last.
 * hideShowSeasons and backBtn_store read currentPage to restore the right view.
 * GameController.currentSeason (1-based) and currentLevel are shared static state set here and
 * read by openGamePlay to choose a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler : MonoBehaviour {

    /// <summary>
    /// Static handle assigned in Awake so other scripts can reach the live instance; it points at
    /// whichever instance woke last.
    /// </summary>
    public static LevelSelectionHandler mee = null;
    public GameObject[] SeasonsList, SelectSeasonBtnsList;

    /// <summary>
    /// Per-season star thresholds, index 0 for season 1. Both updateSeasons and
    /// updateAllLevelsStatus index it by their text arrays, so it must be at least as long as
    /// starsNeedDisplay and starsReqTxt.
    /// </summary>
    public int[] starsReqToUnlockSeason;
    public Text[] starsNeedDisplay, starsReqTxt;
    public Image RankPercent;
    public Text[] starsGainedInThisTheme;
    /// <summary>
    /// Per-theme star sums built up in updateAllLevelsStatus and shown there as "n / 30".
    /// </summary>
    private int totalStarsinTheme_1, totalStarsinTheme_2, totalStarsinTheme_3, totalStarsinTheme_4;
    public GameObject levelConformationPage, SeasonSelectionPage, backBtn_1, backBtn_2, backBtn_3, Shop_backBtn,
    BackBtnFromPvP_1, BackBtnFromPvP_2, BackBtnFromPvP_Conform, NoCashImg, profile_Button, settingsPage,
     shopStorePage, StoreShopContent, shopPosition, storePosition, seasonSelectionTxt, ThemeUnlockedPopup;
    public GameObject[] AllLevelsParentsList, AllPvP_List, AllPvP_Txt;
    /// <summary>
    /// currentPage takes "mainscreen", "SeasonLevels_N" or a PvP_Screen key. Only "mainscreen" and
    /// "SeasonLevels_1" to "SeasonLevels_4" are matched when a view is restored.
    /// </summary>
    string currentPage = "mainscreen";
    string escapePage = "mainscreen";


    /// <summary>
    /// Static, so it keeps its value across scene loads. When true and no unlock popup is pending,
    /// Awake reopens the grid of GameController.currentSeason instead of the season picker.
    /// </summary>
    public static bool DirectToLevelSelPage = false;
    /// <summary>
    /// Sum of saved stars over all four seasons, recomputed on each Awake.
    /// </summary>
    public static int totalStarsGained;

    public int[] SeasonsPrices;

    public Text GameCashText, PlayerRankText;

    /// <summary>
    /// Set when updateAllLevelsStatus unlocks a season for the first time; Awake then opens the
    /// season picker so the popup is seen there.
    /// </summary>
    private bool showSeasonUnlockedPopup = false;

    private int[] seasonLevels;
    /// <summary>
    /// Number of unlocked seasons, capped at 3, used as the 1-based PvP panel number in multiplayer
    /// mode.
    /// </summary>
    private int pvpNum = 0;

    [SerializeField] AudioSource audioSource;

    void Awake()
    {
        mee = this;
        showSeasonUnlockedPopup = false;

        // Order matters: updateAllLevelsStatus can unlock seasons and set showSeasonUnlockedPopup,
        // and the branch below reads that flag.
        updateAllLevelsStatus();
        UpdateCashText();
        updateSeasons();

        if (GameController.IsMultiplayerLevel)
        {
            SeasonSelectionPage.gameObject.SetActive(false);
            seasonSelectionTxt.gameObject.SetActive(false);
            int[] TotalSeasonsUnlocked_Temp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalSeasonsUnlocked);
            // Example: saved unlock flags {1,1,0,0} give pvpNum 2, so PvP panel 2 opens; four
            // unlocked seasons give 4, clamped to 3.
            for (int i = 0; i < TotalSeasonsUnlocked_Temp.Length; i++)
            {
                if (TotalSeasonsUnlocked_Temp[i] == 1)
                {
                    pvpNum++;
                }
            }
            if (pvpNum >= 3)
            {
                pvpNum = 3;
            }
            // currentSeason is overwritten so the PvP back buttons, which index by currentSeason -
            // 1, act on the panel opened here.
            GameController.currentSeason = pvpNum;
            OpenPvP_Page(GameController.currentSeason);
        }
        else {
            if (DirectToLevelSelPage && showSeasonUnlockedPopup == false)
            {
                selectedSeason(GameController.currentSeason);
            }
            else
            {
                openSeasonsPage();
            }
        }

        #region CRYSTAL_FOCUS
        // Hides the PlayAreaTotalUI object reached through its static mee field, when one exists.
        if (PlayAreaTotalUI.mee)
        {
            PlayAreaTotalUI.mee.transform.gameObject.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// level is the 1-based button index within the current season. Seasons hold 10 levels each, so
    /// season 3, level 4 gives currentLevel 24. A season outside 1 to 4 leaves currentLevel
    /// unchanged. The multiplayer flag is cleared so the choice runs as single-player.
    /// </summary>
    public void openConformationPage(int level)
    {
        GameController.IsMultiplayerLevel = false;
        escapePage = "levelConformation";

        if (GameController.currentSeason == 1)
        {
            GameController.currentLevel = level;
        }
        else if (GameController.currentSeason == 2)
        {
            GameController.currentLevel = level + 10;
        }
        else if (GameController.currentSeason == 3)
        {
            GameController.currentLevel = level + 20;
        }
        else if (GameController.currentSeason == 4)
        {
            GameController.currentLevel = level + 30;
        }

        levelConformationPage.gameObject.SetActive(true);

    }

    /// <summary>
    /// PvP_Num is 1-based and indexes both AllPvP_List and AllPvP_Txt. All season grids and the
    /// normal back buttons are hidden, and only the first PvP back button is shown.
    /// </summary>
    public void OpenPvP_Page(int PvP_Num)
    {
        GameController.IsMultiplayerLevel = true;

        for (int i = 0; i < SeasonsList.Length; i++)
        {
            SeasonsList[i].gameObject.SetActive(false);
        }

        AllPvP_List[PvP_Num - 1].gameObject.SetActive(true);
        AllPvP_Txt[PvP_Num - 1].gameObject.SetActive(true);

        backBtn_1.gameObject.SetActive(false);
        backBtn_2.gameObject.SetActive(false);
        backBtn_3.gameObject.SetActive(false);

        BackBtnFromPvP_1.gameObject.SetActive(true);
        changeCurrPG_1();
    }

    /// <summary>
    /// These three setters are public so UI buttons can record which PvP step is showing.
    /// </summary>
    public void changeCurrPG_1()
    {
        currentPage = "PvP_Screen1";
    }
    public void changeCurrPG_2()
    {
        currentPage = "PvP_Screen2";
    }
    public void changeCurrPG_Confirm()
    {
        currentPage = "PvP_ScreenConfirm";
    }


    private void hideTxt()
    {
        for (int i = 0; i < AllPvP_Txt.Length; i++)
        {
            AllPvP_Txt[i].gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Leaves PvP for the current season's level grid. The PvP panel and the level grid share the
    /// index currentSeason - 1.
    /// </summary>
    public void BackBtn_FromPvP_1()
    {
        escapePage = "seasonslevels";
        currentPage = "SeasonLevels_" + GameController.currentSeason;
        BackBtnFromPvP_1.gameObject.SetActive(false);
        backBtn_2.gameObject.SetActive(true);
        SeasonsList[GameController.currentSeason - 1].gameObject.SetActive(true);
        AllPvP_List[GameController.currentSeason - 1].gameObject.SetActive(false);
        hideTxt();
    }

    /// <summary>
    /// Steps from the second PvP screen back to the first; the panel's UpdateBetTxt component
    /// reverts its own UI.
    /// </summary>
    public void BackBtn_FromPvP_2()
    {
        changeCurrPG_1();
        BackBtnFromPvP_1.gameObject.SetActive(true);
        BackBtnFromPvP_2.gameObject.SetActive(false);
        AllPvP_List[GameController.currentSeason - 1].gameObject.transform.GetComponent<UpdateBetTxt>().PvP_RevertUI();
        hideTxt();
    }

    /// <summary>
    /// Steps back from the PvP confirm screen to the second PvP screen through the same
    /// UpdateBetTxt component.
    /// </summary>
    public void BackBtn_FromPvP_ConformPage()
    {
        changeCurrPG_2();
        AllPvP_List[GameController.currentSeason - 1].gameObject.transform.GetComponent<UpdateBetTxt>().PvP_BackFromConform();
        hideTxt();
    }

    public void closeConformationPage()
    {
        escapePage = "seasonslevels";
        levelConformationPage.gameObject.SetActive(false);
    }

    public void loadLevel()
    {
        openGamePlay();

    }

    /// <summary>
    /// With asset bundles, the target scene name is stored before the bundle loader scene loads.
    /// Otherwise NextScene is set after LoadScene, which is still in time because
    /// SceneManager.LoadScene finishes on a later frame.
    /// </summary>
    public void OpenUpgradePage()
    {
        if (MenuPageHandler.LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.UpgradePage);
            SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.UpgradePage;
        }
    }

    public void loadMenuPage()
    {

        if (MenuPageHandler.LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.MenuPage);
            SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {

            SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.MenuPage;
        }
    }

    /// <summary>
    /// MenuPageHandler.chooseTheme is indexed by currentLevel - 1 and maps each level to theme 1 to
    /// 4. Themes 1 and 2 load the two day scenes, 3 the night scene and 4 the ice scene. Example:
    /// currentLevel 24 reads chooseTheme[23]. Any other value loads nothing.
    /// </summary>
    public void openGamePlay()
    {
        if (MenuPageHandler.chooseTheme[GameController.currentLevel - 1] == 1)
        {


            if (MenuPageHandler.LoadFrom_AssetBundles)
            {
                AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_1);
                SceneManager.LoadScene("AssetBundleSceneLoading");
            }
            else
            {

                SceneManager.LoadScene(AllSceneNames.LoadingPage);
                SceneLoader.NextScene = AllSceneNames.GamePage_Day_1;
            }

        }
        else if (MenuPageHandler.chooseTheme[GameController.currentLevel - 1] == 2)
        {

            if (MenuPageHandler.LoadFrom_AssetBundles)
            {
                AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_2);
                SceneManager.LoadScene("AssetBundleSceneLoading");
            }
            else
            {

                SceneManager.LoadScene(AllSceneNames.LoadingPage);
                SceneLoader.NextScene = AllSceneNames.GamePage_Day_2;
            }

        }
        else if (MenuPageHandler.chooseTheme[GameController.currentLevel - 1] == 3)
        {

            if (MenuPageHandler.LoadFrom_AssetBundles)
            {
                AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Night_1);
                SceneManager.LoadScene("AssetBundleSceneLoading");
            }
            else
            {

                SceneManager.LoadScene(AllSceneNames.LoadingPage);
                SceneLoader.NextScene = AllSceneNames.GamePage_Night_1;
            }

        }
        else if (MenuPageHandler.chooseTheme[GameController.currentLevel - 1] == 4)
        {

            if (MenuPageHandler.LoadFrom_AssetBundles)
            {
                AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_ICE);
                SceneManager.LoadScene("AssetBundleSceneLoading");
            }
            else
            {

                SceneManager.LoadScene(AllSceneNames.LoadingPage);
                SceneLoader.NextScene = AllSceneNames.GamePage_Day_ICE;
            }
        }
    }


    /// <summary>
    /// Returns to the season picker and clears DirectToLevelSelPage, so the next Awake also opens
    /// the picker.
    /// </summary>
    public void openSeasonsPage()
    {
        escapePage = "mainscreen";
        currentPage = "mainscreen";

        DirectToLevelSelPage = false;

        profile_Button.gameObject.SetActive(true);
        SeasonSelectionPage.gameObject.SetActive(true);
        seasonSelectionTxt.gameObject.SetActive(true);
        for (int i = 0; i < SeasonsList.Length; i++)
        {
            SeasonsList[i].gameObject.SetActive(false);
        }
        PlayPopupSound();
        backBtn_1.gameObject.SetActive(true);
        backBtn_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rank progress is stored as a percent, so a saved 45 fills the bar to 0.45. The cash label
    /// counts from its current text to the saved cash over one second, with iTween calling
    /// updateText at each step. GameCashText must already hold an integer, or int.Parse throws.
    /// </summary>
    public void UpdateCashText()
    {
        PlayerRankText.text = "" + RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerRank);
        RankPercent.fillAmount = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) / 100f;
        int originalValue = int.Parse(GameCashText.text);
        int cashValue = RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", originalValue, "to", cashValue, "time", 1f, "delay", 0f, "onupdatetarget", this.gameObject, "onupdate", "updateText", "easetype", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// iTween's onupdate callback finds this method by name, so renaming it stops the cash
    /// animation.
    /// </summary>
    private void updateText(int newValue)
    {
        GameCashText.text = "" + newValue;
    }

    /// <summary>
    /// seasonNum is 1-based. Setting DirectToLevelSelPage makes the next load of this scene reopen
    /// the same grid.
    /// </summary>
    public void selectedSeason(int seasonNum)
    {
        DirectToLevelSelPage = true;

        escapePage = "seasonslevels";
        currentPage = "SeasonLevels_" + seasonNum;

        GameController.currentSeason = seasonNum;
        SeasonSelectionPage.gameObject.SetActive(false);
        seasonSelectionTxt.gameObject.SetActive(false);
        for (int i = 0; i < SeasonsList.Length; i++)
        {
            SeasonsList[i].gameObject.SetActive(false);
        }

        profile_Button.gameObject.SetActive(false);
        backBtn_1.gameObject.SetActive(false);
        backBtn_2.gameObject.SetActive(true);

        SeasonsList[GameController.currentSeason - 1].gameObject.SetActive(true);

        PlayPopupSound();

    }


    /// <summary>
    /// Cash must be strictly greater than the price; an equal amount takes the else branch. seasonNum
    /// is 1-based.
    /// </summary>
    public void buySeasonBtnClick(int seasonNum)
    {
        int[] TotalSeasonsUnlocked_Temp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalSeasonsUnlocked);

        // On success the unlock flag is saved before the cash is deducted, and then the season
        // buttons are refreshed.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH) > SeasonsPrices[seasonNum - 1])
        {
            TotalSeasonsUnlocked_Temp[seasonNum - 1] = 1;
            RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, TotalSeasonsUnlocked_Temp);
            GameController.DeductCash(SeasonsPrices[seasonNum - 1]);
            updateSeasons();
        }
        else
        {
            print("Not Enough Cash.........");
        }
    }

    /// <summary>
    /// Shows each season's star threshold. For each season button, child 0 is shown when the season
    /// is unlocked and child 1 when it is locked. The unlock array is re-read from prefs on every
    /// pass.
    /// </summary>
    private void updateSeasons()
    {
        for (int i = 0; i < starsNeedDisplay.Length; i++)
        {
            starsNeedDisplay[i].text = "" + starsReqToUnlockSeason[i];
        }

        for (int i = 0; i < SelectSeasonBtnsList.Length; i++)
        {
            int[] TotalSeasonsUnlocked_Temp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalSeasonsUnlocked);

            if (TotalSeasonsUnlocked_Temp[i] == 1)
            {
                SelectSeasonBtnsList[i].transform.GetChild(1).gameObject.SetActive(false);
                SelectSeasonBtnsList[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                SelectSeasonBtnsList[i].transform.GetChild(1).gameObject.SetActive(true);
                SelectSeasonBtnsList[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    public void MyProfile_BtnClick()
    {
        print("............." + escapePage);

        // Child 0 of profile_Button being active marks the profile as open, so each click toggles
        // between the profile and the main view.
        if (!profile_Button.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            print("1");

            ShowProfileHideMainScreen();

        }
        else
        {
            print("2");

            ShowMainScreenHideProfile();
        }
    }

    void ShowProfileHideMainScreen()
    {
        escapePage = "profile";

        profile_Button.transform.GetChild(0).gameObject.SetActive(true);
        settingsPage.gameObject.SetActive(true);

        backBtn_3.gameObject.SetActive(true);

        if (SoundController.Instance)
        {
            SoundController.Instance.PlayPopupSound(PopupSoundType.PopupProfile);
            SoundController.Instance.PlayProfileAnimationSound();
        }
    }

    void ShowMainScreenHideProfile()
    {
        escapePage = "mainscreen";

        // Runs first so the season picker or level grid is rebuilt from currentPage before the
        // profile closes.
        hideShowSeasons();

        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);

        backBtn_3.gameObject.SetActive(false);

        if (SoundController.Instance)
        {
            SoundController.Instance.PlayPopupSound(PopupSoundType.PopupProfile);
        }
    }

    /// <summary>
    /// Hides every season view, then reactivates only the one named by currentPage. PvP page keys
    /// match no branch, so everything stays hidden.
    /// </summary>
    void hideShowSeasons()
    {
        SeasonSelectionPage.gameObject.SetActive(false);
        seasonSelectionTxt.gameObject.SetActive(false);
        for (int i = 0; i < SeasonsList.Length; i++)
        {
            SeasonsList[i].gameObject.SetActive(false);
        }

        if (currentPage == "mainscreen")
        {
            SeasonSelectionPage.gameObject.SetActive(true);
            seasonSelectionTxt.gameObject.SetActive(true);
        }
        else if (currentPage == "SeasonLevels_1")
        {
            SeasonsList[0].gameObject.SetActive(true);
        }
        else if (currentPage == "SeasonLevels_2")
        {
            SeasonsList[1].gameObject.SetActive(true);
        }
        else if (currentPage == "SeasonLevels_3")
        {
            SeasonsList[2].gameObject.SetActive(true);
        }
        else if (currentPage == "SeasonLevels_4")
        {
            SeasonsList[3].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// str "shop" slides the content to shopPosition; any other value slides it to storePosition,
    /// both over 0.5 s. The profile and back buttons are hidden while the store is open.
    /// </summary>
    public void show_StoreShopPage(string str)
    {
        print("====================" + escapePage);
        escapePage = "shop";

        profile_Button.gameObject.SetActive(false);

        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);

        backBtn_1.gameObject.SetActive(false);
        backBtn_2.gameObject.SetActive(false);

        this.shopStorePage.gameObject.SetActive(true);

        Shop_backBtn.gameObject.SetActive(true);

        if (str == "shop")
        {
            iTween.MoveTo(this.StoreShopContent.transform.gameObject, iTween.Hash("x", shopPosition.transform.position.x, "easetype", iTween.EaseType.linear, "time", 0.5f));
        }
        else
        {
            iTween.MoveTo(this.StoreShopContent.transform.gameObject, iTween.Hash("x", storePosition.transform.position.x, "easetype", iTween.EaseType.linear, "time", 0.5f));
        }
    }

    /// <summary>
    /// Restores the view behind the store from currentPage. The picker gets backBtn_1 and the
    /// profile button; a level grid gets backBtn_2.
    /// </summary>
    public void backBtn_store()
    {
        escapePage = "seasonslevels";

        hideShowSeasons();

        print("====" + currentPage);

        if (currentPage == "mainscreen")
        {
            profile_Button.gameObject.SetActive(true);
            print("22222222");
            backBtn_1.gameObject.SetActive(true);
        }
        else
        {
            backBtn_2.gameObject.SetActive(true);
        }

        this.shopStorePage.gameObject.SetActive(false);

        Shop_backBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs once from Awake. Sums saved stars into totalStarsGained and the per-theme totals,
    /// unlocks each season whose conditions are met, then sets every level button from its saved
    /// per-level flag.
    /// </summary>
    private void updateAllLevelsStatus()
    {
        AllPvP_List[GameController.currentSeason - 1].gameObject.transform.GetComponent<UpdateBetTxt>().IncreaseLevel();


        totalStarsGained = 0;

        int[] Season1_Stars = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_1);
        int[] Season2_Stars = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_2);
        int[] Season3_Stars = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_3);
        int[] Season4_Stars = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_4);


        // All four star arrays are read with season 1's length, so each must be at least that
        // long.
        for (int i = 0; i < Season1_Stars.Length; i++)
        {
            totalStarsGained = totalStarsGained + Season1_Stars[i];
            totalStarsGained = totalStarsGained + Season2_Stars[i];
            totalStarsGained = totalStarsGained + Season3_Stars[i];
            totalStarsGained = totalStarsGained + Season4_Stars[i];

            totalStarsinTheme_1 = totalStarsinTheme_1 + Season1_Stars[i];
            totalStarsinTheme_2 = totalStarsinTheme_2 + Season2_Stars[i];
            totalStarsinTheme_3 = totalStarsinTheme_3 + Season3_Stars[i];
            totalStarsinTheme_4 = totalStarsinTheme_4 + Season4_Stars[i];
        }

        for (int i = 0; i < starsReqTxt.Length; i++)
        {
            // Example: a threshold of 40 with 25 stars shows 15; with 45 stars it shows 0 instead
            // of a negative count.
            int needToEarnStars = starsReqToUnlockSeason[i] - totalStarsGained;

            if (needToEarnStars <= 0)
            {
                starsReqTxt[i].text = "0";
            }
            else
            {
                starsReqTxt[i].text = "" + needToEarnStars;
            }
            int[] TotalSeasonsUnlocked_Temp = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalSeasonsUnlocked);
            // A season unlocks when the star total meets its threshold and MultiplayerStageNum is
            // at least its 1-based number. The popup fires only when the saved flag was still 0
            // and MultiplayerStageNum is 3 or less. Either way the flag is saved as 1.
            if (totalStarsGained >= starsReqToUnlockSeason[i] && RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) >= (i + 1))
            {
                if (TotalSeasonsUnlocked_Temp[i] == 0)
                {
                    print("*****************************************" + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum));
                    if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) <= 3)
                    {
                        showSeasonUnlockedPopup = true;
                        // Invoke finds ShowThemeUnlockedPopup by name and calls it after 1.5 s.
                        Invoke("ShowThemeUnlockedPopup", 1.5f);
                        print("**************Theme Unlocked Sucessfully**************" + (i + 1));
                    }
                }
                TotalSeasonsUnlocked_Temp[i] = 1;
                RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, TotalSeasonsUnlocked_Temp);
                updateSeasons();
            }
        }

        starsGainedInThisTheme[0].text = "" + totalStarsinTheme_1 + " / 30";
        starsGainedInThisTheme[1].text = "" + totalStarsinTheme_2 + " / 30";
        starsGainedInThisTheme[2].text = "" + totalStarsinTheme_3 + " / 30";
        starsGainedInThisTheme[3].text = "" + totalStarsinTheme_4 + " / 30";

        // Child j of each season grid is a level button. A saved flag of 1 makes it clickable and
        // hides its third child; any other value disables it and shows that child. The season's
        // flag array is re-read for each button.
        for (int i = 0; i < AllLevelsParentsList.Length; i++)
        {
            for (int j = 0; j < AllLevelsParentsList[i].gameObject.transform.childCount; j++)
            {
                if (i == 0)
                {
                    seasonLevels = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_1);
                }
                else if (i == 1)
                {
                    seasonLevels = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_2);
                }
                else if (i == 2)
                {
                    seasonLevels = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_3);
                }
                else if (i == 3)
                {
                    seasonLevels = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevels_4);
                }

                if (seasonLevels[j] == 1)
                {
                    AllLevelsParentsList[i].gameObject.transform.GetChild(j).gameObject.transform.GetComponent<Button>().interactable = true;
                    AllLevelsParentsList[i].gameObject.transform.GetChild(j).gameObject.transform.GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    AllLevelsParentsList[i].gameObject.transform.GetChild(j).gameObject.transform.GetComponent<Button>().interactable = false;
                    AllLevelsParentsList[i].gameObject.transform.GetChild(j).gameObject.transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }

    void ShowThemeUnlockedPopup()
    {
        ThemeUnlockedPopup.gameObject.SetActive(true);
    }

    public void PlayPopupSound()
    {
        // Does nothing when no AudioSource is assigned.
        if (audioSource)
        {
            audioSource.Play();
        }
    }

    public void PlayButtonSound()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.PlayButtonSound();
        }
    }

}
