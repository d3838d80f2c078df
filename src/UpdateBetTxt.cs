/*
 * Drives the panel for one multiplayer stage on the level-selection screen from progress saved in
 * RCC_PlayerPrefsX: the current stage number, how many opponents in it are beaten, and the boss
 * lead-win count. OnEnable and UpdateAllHear set bet texts, completion markers and buttons for
 * that progress. MultiplayerLevelBtn focuses the next opponent or the boss with iTween moves, and
 * PvP_RevertUI moves things back using the position it stored. PvP_OpenConformationPage checks
 * cash before the confirmation page. conformBetBtn then deducts the bet, maps progress to a global
 * level and calls openGamePlay to load that level's themed scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpdateBetTxt : MonoBehaviour
{
    #region General
    /// <summary>
    /// One-based stage number this panel shows; it is compared with the saved MultiplayerStageNum
    /// and indexes BetAmount_AllStages as MultiplayerStage - 1.
    /// </summary>
    public int MultiplayerStage;
    public Text BossWinTimesTxt;
    public Text[] BetAmountTxt_All;
    public Text HeroBetTxt, OpponentBetTxt, TotalWinTxt, PlayerNameTxt;
    public GameObject Completed;
    public GameObject PlaceBetBtn, PlaceBetBtn2;
    public GameObject OpponentIcons;
    public GameObject Boss;
    /// <summary>
    /// Set by MultiplayerLevelBtn before the opponent icon moves, and read by PvP_RevertUI to move
    /// it back. Until then it holds the default (0,0).
    /// </summary>
    Vector2 RacerPicRevertPos;
    public GameObject RacerPicMovePos, BossDetails, BossDesc;
    public GameObject BossDescPos;

    public GameObject PvP_FirstScreen, PlaceBetConform;
    public GameObject BossEntryDescription, BossDescParent, BossCompletedImg;
    public GameObject OpponentDescription;
    #endregion

    #region General
    /// <summary>
    /// Only the panel whose stage equals the saved stage runs the full refresh. A panel for an
    /// earlier stage is shown as finished: every icon's third child is on, the boss reads 3/3 and
    /// both completed images are on.
    /// </summary>
    void OnEnable()
    {
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == MultiplayerStage)
        {
            UpdateAllHear();
        }
        else if (MultiplayerStage < RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum))
        {
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                OpponentIcons.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);
                BossWinTimesTxt.text = "3/3";
            }
            BossCompletedImg.gameObject.SetActive(true);
            Completed.gameObject.SetActive(true);
        }
            
        // Turns on the second child of each icon's second child, then the next block turns it off
        // again for the opponent to be played next.
        for (int i = 0; i < OpponentIcons.transform.childCount; i++)
        {
            OpponentIcons.transform.GetChild(i).transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        }
        // The saved level status is the index of the next opponent. The bound check keeps GetChild
        // in range once the status reaches the icon count.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) < OpponentIcons.transform.childCount && MultiplayerStage == RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum))
        {
            GameObject RacerPicStationary = OpponentIcons.transform.GetChild(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus)).transform.gameObject;
            RacerPicStationary.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
        }
        PlayerNameTxt.text = "" + PlayerPrefs.GetString(GamePrefs.PlayerName);

    }

    /// <summary>
    /// Runs only when the boss lead wins equal 3. It then resets wins and opponent progress and
    /// moves the saved stage on by one; any other count changes nothing.
    /// </summary>
    public void IncreaseLevel()
    {
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins) == 3)
        {
            print("******************Season Completed******************");
            RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerOppLeadWins, 0);
            RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerLevelStatus, 0);
            RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerStageNum, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) + 1);

            int[] MultiplayerStagesUnlocked = RCC_PlayerPrefsX.GetIntArray(GamePrefs.MultiplayerStagesUnlocked);
            // The index is the new stage minus one, which is the old stage number, so the
            // zero-based array marks the new stage unlocked. Example: stage 2 becomes 3 and sets
            // element 2 to 1.
            MultiplayerStagesUnlocked[RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) - 1] = 1;
            RCC_PlayerPrefsX.SetIntArray(GamePrefs.MultiplayerStagesUnlocked, MultiplayerStagesUnlocked);
            GameController.IsMultiplayerLevel = true;
        }
    }
    /// <summary>
    /// Rebuilds the whole panel from saved progress. It first clears all beaten markers, then marks
    /// them again in the loops below, so the order of these steps matters.
    /// </summary>
    public void UpdateAllHear()
    {
        for (int i = 0; i < BetAmountTxt_All.Length; i++)
        {
            BetAmountTxt_All[i].text = "" + GameController.BetAmount_AllStages[MultiplayerStage - 1];
        }
        OpponentBetTxt.text = "" + GameController.BetAmount_AllStages[MultiplayerStage - 1];
        // Total win is twice the stage bet, e.g. a bet of 500 shows 1000.
        TotalWinTxt.text = "" + GameController.BetAmount_AllStages[MultiplayerStage - 1] * 2;

        // The current stage can take a bet, an earlier stage shows Completed, and a later stage
        // shows neither.
        if (MultiplayerStage == RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum))
        {
            Completed.gameObject.SetActive(false);
            PlaceBetBtn.gameObject.SetActive(true);
        }
        else if (MultiplayerStage < RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum))
        {
            Completed.gameObject.SetActive(true);
            PlaceBetBtn.gameObject.SetActive(false);
        }
        else
        {
            Completed.gameObject.SetActive(false);
            PlaceBetBtn.gameObject.SetActive(false);
        }
        for (int i = 0; i < OpponentIcons.transform.childCount; i++)
        {
            OpponentIcons.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(false);
        }

        // Depends on the LevelSelectionHandler.mee instance being set before this panel refreshes.
        LevelSelectionHandler.mee.profile_Button.gameObject.SetActive(false);

        LevelSelectionHandler.mee.changeCurrPG_1();

        // The saved stage is past this panel's stage, so every opponent and the boss are shown as
        // beaten.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) > MultiplayerStage)
        {
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                OpponentIcons.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);
                BossWinTimesTxt.text = "3/3";
            }
            BossCompletedImg.gameObject.SetActive(true);
        }
        else
        {
            BossCompletedImg.gameObject.SetActive(false);

            // The loop runs once per beaten opponent. Below 5, each pass marks icon i as beaten.
            for (int i = 0; i < RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus); i++)
            {
                // A status of 5 or more means all five regular opponents are beaten and the boss
                // is next. Each pass marks an opponent; only the last opens the boss screen.
                if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) >= 5)
                {
                    if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == MultiplayerStage && i < 5)
                    {
                        OpponentIcons.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);
                    }
                    // Every pass before the last stops here, so the boss step runs once. Example:
                    // status 6 loops i=0..5, marks icons 0..4, and reaches this point only at i=5.
                    if (i < RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) - 1)
                    {
                        continue;
                    }
                    // With no boss wins yet, the bet button is hidden and the boss screen opens
                    // after 1.5 s. With some wins it opens at once. Invoke finds ShowBossLevel by
                    // its name string, so renaming that method breaks the call.
                    if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins) == 0)
                    {
                        PlaceBetBtn.gameObject.SetActive(false);
                        Invoke("ShowBossLevel", 1.5f);
                    }
                    else
                    {
                        MultiplayerLevelBtn();
                        print("**********************" + GameController.currentSeason);
                    }
                    print("-------------------"+ RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins));
                }
                else
                {
                    OpponentIcons.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(true);
                }
            }
        }
    }
    #endregion

    #region PvP_Clicks
    void ShowBossLevel()
    {
        MultiplayerLevelBtn();
    }
    /// <summary>
    /// Focuses the next match: the opponent at the saved status index below 5, otherwise the boss.
    /// It then swaps to the second bet and back buttons that PvP_RevertUI swaps back.
    /// </summary>
    public void MultiplayerLevelBtn()
    {
        LevelSelectionHandler.mee.changeCurrPG_2();
        // Later steps use currentStage_MP for the bet lookup in PvP_OpenConformationPage and
        // conformBetBtn, so it must be set here first.
        GameController.currentStage_MP = GameController.currentSeason;
        print("wwwwwwwwwwwwwwwww" + GameController.currentStage_MP);
        print(GameController.BetAmount_AllStages[GameController.currentSeason - 1] + "------------" + RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH) + "  :  Selected Level Number..........." + GameController.currentSeason);
        print(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) + "MULTIPLAYER CONNECTED PLAYERS :  " + GameController.MultiPlayersCount);

        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) < 5)
        {
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                // Hides every icon except the one for the next opponent, so only that one stays on
                // screen to animate.
                if (i != RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus))
                {
                    OpponentIcons.transform.GetChild(i).transform.gameObject.SetActive(false);
                }
            }

            print("_______________" + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus));
            OpponentDescription.transform.GetChild(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus)).gameObject.SetActive(true);
            GameObject RacerPicStationary = OpponentIcons.transform.GetChild(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus)).transform.gameObject;
            // The start position is saved before the tween starts; PvP_RevertUI needs it to return
            // the icon.
            RacerPicRevertPos = RacerPicStationary.transform.position;
            iTween.MoveTo(RacerPicStationary.transform.gameObject, iTween.Hash("x", RacerPicMovePos.transform.position.x, "y", RacerPicMovePos.transform.position.y, "easetype", iTween.EaseType.linear, "time", .5f));
            GameObject RacerHeadGrp = RacerPicStationary.transform.GetChild(0).transform.GetChild(0).transform.gameObject;
            GameObject RacerHeadPos = RacerPicStationary.transform.GetChild(0).transform.GetChild(1).transform.gameObject;
            RacerHeadPos.transform.gameObject.SetActive(false);
            // The head group slides to the local position of its sibling marker, which is hidden
            // first. The 1 s delay starts this move after the 0.5 s icon move ends.
            iTween.MoveTo(RacerHeadGrp.transform.gameObject, iTween.Hash("x", RacerHeadPos.transform.localPosition.x, "y", RacerHeadPos.transform.localPosition.y, "easetype", iTween.EaseType.linear, "time", .2f, "delay", 1, "islocal", true));

            BossDetails.gameObject.SetActive(false);
            // BossDesc slides in after 0.8 s, once the icon has mostly arrived.
            iTween.MoveTo(BossDesc.transform.gameObject, iTween.Hash("x", BossDescPos.transform.localPosition.x, "y", BossDescPos.transform.localPosition.y, "easetype", iTween.EaseType.linear, "time", .2f, "delay", .8f, "islocal", true));
        }
        else
        {
            // For the boss, all regular icons are hidden and the boss entry panel slides in with
            // the current lead-win count, e.g. 2/3.
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                OpponentIcons.transform.GetChild(i).transform.gameObject.SetActive(false);
            }
            BossWinTimesTxt.text = "" + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins) + "/3";
            BossEntryDescription.gameObject.SetActive(true);
            iTween.MoveTo(BossEntryDescription.transform.gameObject, iTween.Hash("x", BossDescParent.transform.localPosition.x, "easetype", iTween.EaseType.linear, "time", .5f, "delay", 0, "islocal", true));
        }
        
        PlaceBetBtn.gameObject.SetActive(false);
        PlaceBetBtn2.gameObject.SetActive(true);
        LevelSelectionHandler.mee.BackBtnFromPvP_1.gameObject.SetActive(false);
        LevelSelectionHandler.mee.BackBtnFromPvP_2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes MultiplayerLevelBtn. It chooses a branch from the same saved status, so it must run
    /// while that status is unchanged, or it would undo the other layout.
    /// </summary>
    public void PvP_RevertUI()
    {
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) < 5)
        {
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                OpponentIcons.transform.GetChild(i).transform.gameObject.SetActive(true);
            }
            BossDetails.gameObject.SetActive(false);
            PlaceBetBtn.gameObject.SetActive(true);
            PlaceBetBtn2.gameObject.SetActive(false);
            LevelSelectionHandler.mee.BackBtnFromPvP_1.gameObject.SetActive(true);
            LevelSelectionHandler.mee.BackBtnFromPvP_2.gameObject.SetActive(false);

            // The icon at the status index is the one MultiplayerLevelBtn moved; it returns to
            // RacerPicRevertPos.
            GameObject RacerPicStationary = OpponentIcons.transform.GetChild(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus)).transform.gameObject;
            iTween.MoveTo(RacerPicStationary.transform.gameObject, iTween.Hash("x", RacerPicRevertPos.x, "y", RacerPicRevertPos.y, "easetype", iTween.EaseType.linear, "time", .5f));
            GameObject RacerHeadGrp = RacerPicStationary.transform.GetChild(0).transform.GetChild(0).transform.gameObject;
            GameObject RacerHeadPos = RacerPicStationary.transform.GetChild(0).transform.GetChild(1).transform.gameObject;
            RacerHeadPos.transform.gameObject.SetActive(false);
            iTween.MoveTo(RacerHeadGrp.transform.gameObject, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", .2f, "delay", 0, "islocal", true));
            BossDetails.gameObject.SetActive(true);
            iTween.MoveTo(BossDesc.transform.gameObject, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", .1f, "delay", 0, "islocal", true));
        }
        else
        {
            for (int i = 0; i < OpponentIcons.transform.childCount; i++)
            {
                OpponentIcons.transform.GetChild(i).transform.gameObject.SetActive(true);
            }
            PlaceBetBtn.gameObject.SetActive(true);
            PlaceBetBtn2.gameObject.SetActive(false);
            // hideTextHear is found by its name string and runs after the slide, so the boss panel
            // is switched off only once it is back at x 0.
            iTween.MoveTo(BossEntryDescription.transform.gameObject, iTween.Hash("x", 0, "easetype", iTween.EaseType.linear, "time", .2f, "delay", 0, "islocal", true, "oncomplete", "hideTextHear", "oncompletetarget", this.gameObject));
        }
        
    }
    void hideTextHear()
    {
        BossEntryDescription.gameObject.SetActive(false);
    }

    #endregion
    #region Confirm_pvp
    /// <summary>
    /// The bet for currentStage_MP is checked against saved cash. If it is affordable, the
    /// confirmation page opens; if not, only the no-cash image is shown.
    /// </summary>
    public void PvP_OpenConformationPage()
    {
        print("Open Conformation....");
        if (GameController.BetAmount_AllStages[GameController.currentStage_MP - 1] <= RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH))
        {
            print("Open Conformation Page....");
            LevelSelectionHandler.mee.changeCurrPG_Confirm();
            PvP_FirstScreen.gameObject.SetActive(false);
            PlaceBetConform.gameObject.SetActive(true);
            LevelSelectionHandler.mee.BackBtnFromPvP_1.gameObject.SetActive(false);
            LevelSelectionHandler.mee.BackBtnFromPvP_2.gameObject.SetActive(false);
            LevelSelectionHandler.mee.BackBtnFromPvP_Conform.gameObject.SetActive(true);
            // Each ValueTo counts from 0 to the bet and calls the named update method with each
            // value. The two 1.5 s counts fill the hero and opponent bets, and the 2 s count fills
            // the total.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameController.BetAmount_AllStages[MultiplayerStage - 1], "time", 1.5f, "delay", 0, "onupdatetarget", gameObject, "onupdate", "updateText1", "easetype", iTween.EaseType.easeOutQuad));
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameController.BetAmount_AllStages[MultiplayerStage - 1], "time", 1.5f, "delay", 0, "onupdatetarget", gameObject, "onupdate", "updateText2", "easetype", iTween.EaseType.easeOutQuad));
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", GameController.BetAmount_AllStages[MultiplayerStage - 1], "time", 2f, "delay", 0, "onupdatetarget", gameObject, "onupdate", "updateText3", "easetype", iTween.EaseType.easeOutQuad));

        }
        else
        {
            print("Cash Not available");
            LevelSelectionHandler.mee.NoCashImg.gameObject.SetActive(true);
        }
    }

    void updateText1(int newValue)
    {
        HeroBetTxt.text = "" + newValue;
    }
    void updateText2(int newValue)
    {
        OpponentBetTxt.text = "" + newValue;
    }
    void updateText3(int newValue)
    {
        // The total shows double each counted value, so it ends at twice the bet.
        TotalWinTxt.text = "" + newValue * 2;
    }

    /// <summary>
    /// Goes back from the confirmation page to the focused-match screen, so the second back button
    /// is shown, not the first.
    /// </summary>
    public void PvP_BackFromConform()
    {
        PvP_FirstScreen.gameObject.SetActive(true);
        PlaceBetConform.gameObject.SetActive(false);
        LevelSelectionHandler.mee.BackBtnFromPvP_1.gameObject.SetActive(false);
        LevelSelectionHandler.mee.BackBtnFromPvP_2.gameObject.SetActive(true);
        LevelSelectionHandler.mee.BackBtnFromPvP_Conform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Deducts the bet, then turns stage and opponent progress into a global level number. Each
    /// stage covers six levels: stage s gives status + 1 + 6*(s-1), capped at 6*s.
    /// </summary>
    public void conformBetBtn()
    {
        GameController.DeductCash(GameController.BetAmount_AllStages[GameController.currentStage_MP - 1]);
        int temp_MP_level = RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) + 1;
        print("******************" + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum));
        // Example: stage 3 with status 2 gives 3 + 12 = 15; status 5 or more caps at 18. A saved
        // stage outside 1 to 6 leaves currentLevel_MP unchanged.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 1)
        {
            GameController.currentLevel_MP = temp_MP_level;
            if (GameController.currentLevel_MP >= 6)
            {
                GameController.currentLevel_MP = 6;
            }
        }
        else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 2)
        {
            GameController.currentLevel_MP = temp_MP_level + 6;
            if (GameController.currentLevel_MP >= 12)
            {
                GameController.currentLevel_MP = 12;
            }
        }
        else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 3)
        {
            GameController.currentLevel_MP = temp_MP_level + 12;
            if (GameController.currentLevel_MP >= 18)
            {
                GameController.currentLevel_MP = 18;
            }
        }
        else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 4)
        {
            GameController.currentLevel_MP = temp_MP_level + 18;
            if (GameController.currentLevel_MP >= 24)
            {
                GameController.currentLevel_MP = 24;
            }
        }
        else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 5)
        {
            GameController.currentLevel_MP = temp_MP_level + 24;
            if (GameController.currentLevel_MP >= 30)
            {
                GameController.currentLevel_MP = 30;
            }
        }
        else if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum) == 6)
        {
            GameController.currentLevel_MP = temp_MP_level + 30;
            if (GameController.currentLevel_MP >= 36)
            {
                GameController.currentLevel_MP = 36;
            }
        }

        print("temp_MP_level =========: " + temp_MP_level);
        openGamePlay();
    }
    /// <summary>
    /// currentLevel_MP is one-based and indexes chooseTheme_PvP. Values 1 to 4 pick day 1, day 2,
    /// night 1 or ice scenes; any other value loads nothing.
    /// </summary>
    public void openGamePlay()
    {
        print("-------------------------" + GameController.currentLevel_MP);
        if (MenuPageHandler.chooseTheme_PvP[GameController.currentLevel_MP - 1] == 1)
        {
            // With asset bundles, the target scene name is stored and a fixed bundle-loading scene
            // is opened. Otherwise the loading page opens and SceneLoader.NextScene names the
            // target.
            if (MenuPageHandler.LoadFrom_AssetBundles)
            {
                AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_1);
                SceneManager.LoadScene("AssetBundleSceneLoading");
            }
            else
            {
                SceneManager.LoadScene(AllSceneNames.LoadingPage);
                // NextScene can be set after LoadScene because Unity finishes the scene switch on
                // the next frame, before the loading page's scripts run.
                SceneLoader.NextScene = AllSceneNames.GamePage_Day_1;
            }
        }
        else if (MenuPageHandler.chooseTheme_PvP[GameController.currentLevel_MP - 1] == 2)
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
        else if (MenuPageHandler.chooseTheme_PvP[GameController.currentLevel_MP - 1] == 3)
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
        else if (MenuPageHandler.chooseTheme_PvP[GameController.currentLevel_MP - 1] == 4)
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
    #endregion
}
