/*
 * Drives the main menu scene by switching which panels and buttons are visible for the profile,
 * shop, rewards and achievements views, counting the cash label toward the saved cash, and sending
 * button clicks to other scenes. Each scene change goes through a loading scene chosen by the
 * static LoadFrom_AssetBundles flag. Before loading, it sets static mode flags such as
 * SpecialEventPlaying, GameController.HelpLevelPlaying, GameController.IsMultiplayerLevel and
 * upgradeBtnClick. Saved progress is read and written through RCC_PlayerPrefsX with GamePrefs
 * keys. Most views opened here have a matching back method that shows the main menu buttons again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPageHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke most recently, so other code can reach this menu
    /// without a reference.
    /// </summary>
    public static MenuPageHandler Instance;

    
    /// <summary>
    /// Static, so it keeps its value across scene loads. Only SpecialEvent_BtnClick sets it true,
    /// and the other buttons here that load the upgrade or level selection scene set it false.
    /// </summary>
    public static bool SpecialEventPlaying = false;
    public Text GameCashText;
    public Text PlayerRankText;
    public Image RankPercent;
    public GameObject SignInBtn;
    public GameObject Acc_Btn;
    public GameObject Lead_Btn;
    public GameObject profile_Button;
    public GameObject settingsPage;
    public GameObject shopStorePage;
    public GameObject Shop_backBtn;
    public GameObject StoreShopContent;
    public GameObject shopPosition;
    public GameObject storePosition;
    public GameObject MenuEvents;
    public GameObject AchievementsPage;
    public GameObject RewardsPage;
    public GameObject Mission_backBtn;
    public GameObject Header;
    public GameObject Profile_backBtn;
    public GameObject HelpPopup;
    public GameObject ArrowButton;
    /// <summary>
    /// Tag of the view opened last: "mainscreen", "profile", "rewards", "shop" or "accPage".
    /// </summary>
    string currentPage = "mainscreen";
    /// <summary>
    /// When true, ShowRewardsHideMenu opens the rewards page instead of loading a scene.
    /// </summary>
    public static bool IsRewardAvailable = false;
    /// <summary>
    /// Read in OnEnable to show or hide ArrowButton.
    /// </summary>
    public static bool ShowCareerButton = false;
    /// <summary>
    /// Counts taps for OnCheatCodeClick and is reset to zero on the fiftieth tap.
    /// </summary>
    int CheatNumber;

    public GameObject RewardsBackBtn;
    public bool showRewardsBackBtn;

    /// <summary>
    /// Shared static tables of 40 and 36 entries. No method in this class reads them.
    /// </summary>
    public static int[] chooseTheme = {1,2,3,2,4,2,2,3,1,4,2,3,1,4,2,4,3,1,2,4,1,3,2,4,1,3,2,4,2,2,4,0,0,0,0,0,0,0,0,0};
    public static int[] chooseTheme_PvP = {4,1,2,3,4,2,1,2,4,3,2,4,1,2,3,4,2,4,2,3,1,4,2,4,2,1,4,2,3,4,2,1,4,3,2,4};

    /// <summary>
    /// Shared static name tables of 20 and 18 entries. No method in this class reads them.
    /// </summary>
    public static string [] CarNamesArray = {"Zanvo GT 1", "Astron Maxx", "Chysler ZT","Citron RT","Raizen CC v6", "Cadilas", "Huyara Veron 9F","Grand Raver","Madze NFT","Porshee", "Macaren","Boxxster","Mirata V6","Rustang","Turbox V6","Lamberginz V6","Jastang VT","Defender ZT7","Victor V6","Fuego RZ" };
    public static string [] PvP_OpponentNames = {"Thorn", "Clair", "Enzo", "Brook", "Ryland", "LUCA", "Rhys", "Reid", "Jamison", "Finn", "Nixon", "MILAN", "Jax", "Harle", "Adira", "Ryler", "Fleix", "DEVIN"};

    void Awake()
    {
        // Assigned in Awake, so Instance is already set when any Start in the loaded scene runs.
        Instance = this;

        // Hides PlayAreaTotalUI's object when its static reference is set. The check skips this
        // step when the reference is unset.
        if(PlayAreaTotalUI.mee)
        {
            PlayAreaTotalUI.mee.transform.gameObject.SetActive(false);
        }

    }


    void OnEnable()
    {
        // Every enable returns to the main view and clears upgradeBtnClick, so the flag set before
        // an earlier scene change does not stay set.
        currentPage = "mainscreen";
        upgradeBtnClick = false;
        if (ShowCareerButton)
        {
            ArrowButton.gameObject.SetActive(true);
        }
        else
        {
            ArrowButton.gameObject.SetActive(false);
        }
        // Starts the cash tween so the label moves to the saved cash.
        UpdateCashText();
        
    }

    /// <summary>
    /// Overwrites saved progress without reading it first. The four-entry season array and each of
    /// the four ten-entry level arrays are filled with ones.
    /// </summary>
    public void UnlockAllSeasonsLevels()
    {
        
        RCC_PlayerPrefsX.SetIntArray(GamePrefs.totalSeasonsUnlocked, new int[] { 1, 1,1,1 });
         RCC_PlayerPrefsX.SetIntArray(GamePrefs.SeasonLevels_1, new int[] { 1,1,1,1,1,1,1,1,1,1});
    RCC_PlayerPrefsX.SetIntArray(GamePrefs.SeasonLevels_2, new int[] { 1,1,1,1,1,1,1,1,1,1});
    RCC_PlayerPrefsX.SetIntArray(GamePrefs.SeasonLevels_3, new int[] { 1,1,1,1,1,1,1,1,1,1});
    RCC_PlayerPrefsX.SetIntArray(GamePrefs.SeasonLevels_4, new int[] { 1,1,1,1,1,1,1,1,1,1});
    
    

    }


    private void Start()
    {
        // Child 0 of profile_Button starts hidden. ShowProfileHideMenu and ShowRewardsHideMenu
        // turn it on.
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);

        // The null checks let the menu run when the plugin or sound singleton is absent.
        if (PluginManager.Instance)
        {
            PluginManager.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Menu_Page);
        }


        if(SoundController.Instance)
        {
            SoundController.Instance.PlayBG();
        }
    }

    /// <summary>
    /// Refreshes the rank text and bar, then tweens the cash label from the number it shows now to
    /// the saved cash.
    /// </summary>
    public void UpdateCashText()
    {
        this.PlayerRankText.text = "" + RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerRank);
        // Dividing by 100f gives a fractional fill, so a saved 45 becomes 0.45. Integer division
        // would give 0.
        this.RankPercent.fillAmount = RCC_PlayerPrefsX.GetInt(GamePrefs.PlayerNextRankPercent) / 100f;

        // int.Parse throws if the label holds anything but an integer. The label must therefore
        // start as a number in the scene, and it should only be written by updateText.
        int _CurrentCash = int.Parse(GameCashText.text);
        int _savedCash = RCC_PlayerPrefsX.GetInt(GamePrefs.GAME_CASH);

        // iTween calls the method named in "onupdate" on this object each frame with the current
        // value, so renaming updateText breaks the counter. For example, going from 100 to 600,
        // the label reaches 600 after one second; easeOutQuad makes it climb quickly at first,
        // then slow down.
        iTween.ValueTo(this.gameObject, iTween.Hash(
      "from", _CurrentCash,
      "to", _savedCash,
      "time", 1f,
      "delay", 0f,
      "onupdatetarget", this.gameObject,
      "onupdate", "updateText",
      "easetype", iTween.EaseType.easeOutQuad
          ));


        // Also has the special event check its timer each time the cash is refreshed.
        if (SpecialEventHandler.mee)
        {
            SpecialEventHandler.mee.CheckAndRunEventTimer();
        }
    }

    /// <summary>
    /// Called by the tween through its "onupdate" string, so iTween finds it by name and not by
    /// reference.
    /// </summary>
    void updateText(int newValue)
    {
        this.GameCashText.text = "" + newValue;
    }

    /// <summary>
    /// Restores profile_Button with the sign-in, Acc and Lead buttons.
    /// </summary>
    public void MyProfile_BackBtn()
    {

        profile_Button.gameObject.SetActive(true);
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);
        SignInBtn.gameObject.SetActive(true);
        Acc_Btn.gameObject.SetActive(true);
        Lead_Btn.gameObject.SetActive(true);

        // Also closes the achievements view and both back buttons. ShowMenuHideProfile then shows
        // MenuEvents again and refreshes the cash.
        AchievementsPage.gameObject.SetActive(false);
        Mission_backBtn.gameObject.SetActive(false);
        Profile_backBtn.gameObject.SetActive(false);

        print("MyProfile Btn Clicked");
        ShowMenuHideProfile();
    }
    /// <summary>
    /// Hides the menu buttons and shows Profile_backBtn, then picks the profile or main view based
    /// on child 0 of profile_Button.
    /// </summary>
    public void MyProfile_BtnClick()
    {

        profile_Button.gameObject.SetActive(false);
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);
        SignInBtn.gameObject.SetActive(false);
        Acc_Btn.gameObject.SetActive(false);
        Lead_Btn.gameObject.SetActive(false);
        AchievementsPage.gameObject.SetActive(false);
        Mission_backBtn.gameObject.SetActive(false);
        Profile_backBtn.gameObject.SetActive(true);
        print("MyProfile Btn Clicked");
        // Child 0 was set inactive a few lines above, so activeInHierarchy reads false here and
        // ShowProfileHideMenu runs.
        if (!profile_Button.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            
            ShowProfileHideMenu();
        }
        else
        {
            
            ShowMenuHideProfile();
        }
    }


    /// <summary>
    /// Each click adds one to CheatNumber. The fiftieth click resets the count and adds 50,000,000
    /// cash through GameController.AddCash.
    /// </summary>
    public void OnCheatCodeClick()
    {
        CheatNumber++;

        if(CheatNumber == 50)
        {
            CheatNumber = 0;
            GameController.AddCash(50000000);
            // The label refreshes only when the active scene is the menu.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == AllSceneNames.MenuPage)
            {
                UpdateCashText();
            }
        }
    }


    /// <summary>
    /// Enters the profile view: hides MenuEvents, shows child 0 and the settings page, and plays
    /// the profile popup sound and the profile animation sound.
    /// </summary>
    void ShowProfileHideMenu()
    {
        currentPage = "profile";
        MenuEvents.gameObject.SetActive(false);
        profile_Button.transform.GetChild(0).gameObject.SetActive(true);
        settingsPage.gameObject.SetActive(true);
        if(SoundController.Instance)
        {
            SoundController.Instance.PlayPopupSound(PopupSoundType.PopupProfile);
            SoundController.Instance.PlayProfileAnimationSound();
        }
    }

    /// <summary>
    /// Reverses ShowProfileHideMenu. It also refreshes the cash but plays only the popup sound.
    /// </summary>
    void ShowMenuHideProfile()
    {
        currentPage = "mainscreen";
        MenuEvents.gameObject.SetActive(true);
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);
        UpdateCashText();

        if (SoundController.Instance)
        {
            SoundController.Instance.PlayPopupSound(PopupSoundType.PopupProfile);
        }
    }






    public void showHelpPopup()
    {
        HelpPopup.gameObject.SetActive(true);
        // Marks the help level as playing as soon as the popup opens.
        GameController.HelpLevelPlaying = true;

    }

    /// <summary>
    /// Shows the rewards page and its back button without checking IsRewardAvailable.
    /// </summary>
    public void showDailyBonus()
    {
        RewardsBackBtn.gameObject.SetActive(true);
        RewardsPage.gameObject.SetActive(true);
    }


    /// <summary>
    /// Has three outcomes: open the rewards page, load the help level scene, or open the upgrade
    /// scene. It can also do nothing.
    /// </summary>
    public void ShowRewardsHideMenu()
    {
        print("****************" + IsRewardAvailable);
        if (IsRewardAvailable)
        {
            HelpPopup.gameObject.SetActive(false);
            currentPage = "rewards";
            // Child 0 of profile_Button is shown together with the rewards page.
            profile_Button.transform.GetChild(0).gameObject.SetActive(true);
            RewardsPage.gameObject.SetActive(true);
            return;
        }
        else
        {
            // With no reward available, the first entry of the saved unlocked-cars array picks the
            // route. A value of 1 leads toward the help level; any other value opens the upgrade
            // scene.
            int[] totalCarsUnlocked = RCC_PlayerPrefsX.GetIntArray(GamePrefs.totalCarsUnlocked);

            if (totalCarsUnlocked[0] == 1)
            {
                
                // If ShowHelpLevel is false, the method ends without any change.
                if(RCC_PlayerPrefsX.GetBool(GamePrefs.ShowHelpLevel))
                {
                    // Uses the same two loading routes as the buttons below. With asset bundles,
                    // the target scene is given to AssetBundleSceneManager and
                    // "AssetBundleSceneLoading" is loaded. Otherwise LoadingPage is loaded and
                    // SceneLoader.NextScene names the target.
                    if (LoadFrom_AssetBundles)
                    {
                        AssetBundleSceneManager.SetSceneName(AllSceneNames.GamePage_Day_2);
                        UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
                    }
                    else
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
                        // Setting NextScene after LoadScene still takes effect, because Unity
                        // replaces a single-mode scene later in the frame, not during the call.
                        SceneLoader.NextScene = AllSceneNames.GamePage_Day_2;
                    }

                }              
            }
            else
            {
                OpenUpgradeFromDailyBonus();
            }
            
        }

    }

    public void PlayButtonSound()
    {
        if(SoundController.Instance)
        {
            SoundController.Instance.PlayButtonSound();
        }
    }



    public void ShowMenuHideRewards()
    {
        currentPage = "mainscreen";
         RewardsBackBtn.gameObject.SetActive(false);
       
        // Turning MenuEvents off and then on in one call makes Unity run OnDisable and then
        // OnEnable on its active components, which runs their enable logic again.
        MenuEvents.gameObject.SetActive(false);
        MenuEvents.gameObject.SetActive(true);
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        RewardsPage.gameObject.SetActive(false);
        UpdateCashText();
    }


    public void OpenUpgradeFromDailyBonus()
    {
        // Clears SpecialEventPlaying, IsMultiplayerLevel and upgradeBtnClick before loading, so
        // none of these modes carries into the upgrade scene.
        SpecialEventPlaying = false;
        GameController.IsMultiplayerLevel = false;
        upgradeBtnClick = false;

        if (LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.UpgradePage);
            UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.UpgradePage;
        }
    }

    /// <summary>
    /// Leaves the shop view and shows MenuEvents and the menu buttons again.
    /// </summary>
    public void Back_BtnClick_Shop()
    {
        currentPage = "mainscreen";
        MenuEvents.gameObject.SetActive(true);

        shopStorePage.gameObject.SetActive(false);
        Shop_backBtn.gameObject.SetActive(false);
        print("Back Btn Clicked");
        profile_Button.gameObject.SetActive(true);
        SignInBtn.gameObject.SetActive(true);
        Acc_Btn.gameObject.SetActive(true);
        Lead_Btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides every other panel, then slides StoreShopContent sideways over half a second. The
    /// string "shop" moves it to shopPosition's x; any other string moves it to storePosition's x.
    /// </summary>
    public void show_StoreShopPage(string str)
    {
        currentPage = "shop";
        MenuEvents.gameObject.SetActive(false);

        profile_Button.gameObject.SetActive(false);
        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);
        SignInBtn.gameObject.SetActive(false);
        Acc_Btn.gameObject.SetActive(false);
        Lead_Btn.gameObject.SetActive(false);
        Profile_backBtn.gameObject.SetActive(false);

        AchievementsPage.gameObject.SetActive(false);
        Mission_backBtn.gameObject.SetActive(false);

        shopStorePage.gameObject.SetActive(true);
        Shop_backBtn.gameObject.SetActive(true);

        if (str == "shop")
        {
            iTween.MoveTo(StoreShopContent.transform.gameObject, iTween.Hash("x", shopPosition.transform.position.x,
                   "easetype", iTween.EaseType.linear, "time", 0.5f));

        }
        else
        {
            iTween.MoveTo(StoreShopContent.transform.gameObject, iTween.Hash("x", storePosition.transform.position.x,
                   "easetype", iTween.EaseType.linear, "time", 0.5f));
        }
    }

    public void Facebook_BtnClick()
    {
        print("Facebook Btn Clicked");
    }
    public void Settings_BtnClick()
    {
        print("Settings Btn Clicked");
    }



    /// <summary>
    /// Requests rewarded ad 0 with the FreeCash reward type. Nothing happens when PluginManager is
    /// absent.
    /// </summary>
    public void FreeCash_BtnClick()
    {

        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowRewardedVideoAd(0, RewardType_CaltaVo.FreeCash);
        }
    }



    /// <summary>
    /// Opens AchievementsPage with Mission_backBtn and hides the header, the menu events and the
    /// menu buttons. AccBack_BtnClick shows them again.
    /// </summary>
    public void SaturdayEvent_BtnClick()
    {
        print("Saturday Event Btn Clicked");
        currentPage = "accPage";
        MenuEvents.gameObject.SetActive(false);
        Header.gameObject.SetActive(false);
        profile_Button.gameObject.SetActive(false);


        profile_Button.transform.GetChild(0).gameObject.SetActive(false);
        settingsPage.gameObject.SetActive(false);
        SignInBtn.gameObject.SetActive(false);
        Acc_Btn.gameObject.SetActive(false);
        Lead_Btn.gameObject.SetActive(false);
        Mission_backBtn.gameObject.SetActive(true);
        AchievementsPage.gameObject.SetActive(true);
    }

    public void AccBack_BtnClick()
    {

        print("Saturday Event Btn Clicked");
        currentPage = "mainscreen";
        MenuEvents.gameObject.SetActive(true);
        Header.gameObject.SetActive(true);
        AchievementsPage.gameObject.SetActive(false);
        Mission_backBtn.gameObject.SetActive(false);


        print("Back Btn Clicked");
        profile_Button.gameObject.SetActive(true);
        SignInBtn.gameObject.SetActive(true);
        Acc_Btn.gameObject.SetActive(true);
        Lead_Btn.gameObject.SetActive(true);
    }




    /// <summary>
    /// The only button here that sets IsMultiplayerLevel true. It goes to level selection, the same
    /// scene Career_BtnClick loads with the flag false.
    /// </summary>
    public void Multiplayer_BtnClick()
    {
        SpecialEventPlaying = false;
        GameController.HelpLevelPlaying = false;
        GameController.IsMultiplayerLevel = true;

        print("Multiplayer Btn Clicked");

        if (LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.LevelSelectionPage);
            UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.LevelSelectionPage;
        }
    }


    /// <summary>
    /// Loads the same upgrade scene as Upgrade_BtnClick. This route differs from that one because
    /// SpecialEventPlaying is true and upgradeBtnClick is not set here.
    /// </summary>
    public void SpecialEvent_BtnClick()
    {
        SpecialEventPlaying = true;
        GameController.HelpLevelPlaying = false;
        GameController.IsMultiplayerLevel = false;




        print("Special Event Btn Clicked");

        if (LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.UpgradePage);
            UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.UpgradePage;
        }
    }


    public void Upgrade_BtnClick()
    {
        SpecialEventPlaying = false;
        GameController.HelpLevelPlaying = false;
        GameController.IsMultiplayerLevel = false;
        print("Upgrade Btn Clicked");
        // Sets upgradeBtnClick true and clears LevelSelectionHandler.DirectToLevelSelPage before
        // loading.
        upgradeBtnClick = true;
        LevelSelectionHandler.DirectToLevelSelPage = false;

        if (LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.UpgradePage);
            UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.UpgradePage;
        }
    }

    public void Career_BtnClick()
    {
        SpecialEventPlaying = false;
        GameController.HelpLevelPlaying = false;
        GameController.IsMultiplayerLevel = false;

        if (LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.LevelSelectionPage);
            UnityEngine.SceneManagement.SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(AllSceneNames.LoadingPage);
            SceneLoader.NextScene = AllSceneNames.LevelSelectionPage;
        }
    }

    /// <summary>
    /// Records a multiplayer win. Total wins always go up by 1. The level status goes up by 1 until
    /// it reaches 6. Once the status is 6, OppLeadWins goes up by 1 until it reaches 3.
    /// </summary>
    public void PlayerVsPlayerWinHear()
    {
        RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerTotalWins, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerTotalWins) + 1);
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) < 6)
        {
            RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerLevelStatus, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) + 1);

        }

        // This reads the status after the increment above, so the win that brings it to 6 also
        // counts. For example, with status 5 and lead wins 0, one call makes them 6 and 1; the
        // next call leaves 6 and makes 2.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) == 6 && RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins) < 3)
        {

            RCC_PlayerPrefsX.SetInt(GamePrefs.MultiplayerOppLeadWins, RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins) + 1);

        }

        print("MultiplayerStageNum    --------: " + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerStageNum));
        print("MultiplayerLevelStatus --------: " + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus));
        print("MultiplayerOppLeadWins    --------: " + RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerOppLeadWins));

    }

    public static bool multiLanguageDone = true;
    /// <summary>
    /// Picks the scene-loading route for every scene change in this class. When false, loads go
    /// through LoadingPage and SceneLoader.NextScene.
    /// </summary>
    public static bool LoadFrom_AssetBundles = false;

    public void ShowAchievements()
    {
        if (PluginManager.Instance)
        {
            PluginManager.Instance.ShowAcheivments();
        }
    }

    public void ShowLeaderBoards()
    {
        PluginManager.Instance.ShowLeaderboard();

    }

    public void SignInButton()
    {
        PluginManager.Instance.GoogleSignIn();
    }

    /// <summary>
    /// This button and the next two open fixed web pages in the system browser through
    /// Application.OpenURL.
    /// </summary>
    public void FaceBookBtn()
    {
        Application.OpenURL("https://www.facebook.com/examplestudiogames/");
    }

    public void TwitterBtn()
    {
        Application.OpenURL("https://twitter.com/ExampleStudioGames");
    }

    public void YoutubeBtn()
    {
        Application.OpenURL("https://www.youtube.com/examplestudiogames");
    }

    public void ShareBtn()
    {
        if(PluginManager.Instance)
        {
            // Opens a native share through PluginManager with the COMMON option.
            PluginManager.Instance.NativeShare(NativeShare.COMMON);
        }
    }

    public void RateBtn()
    {
        if (PluginManager.Instance)
        {
            // Passes GameController.currentLevel to the rate popup.
            PluginManager.Instance.ShowRatePopUp(GameController.currentLevel);
        }
    }

    /// <summary>
    /// Set true only by Upgrade_BtnClick. It is cleared in OnEnable and in
    /// OpenUpgradeFromDailyBonus.
    /// </summary>
    public static bool upgradeBtnClick = false;


    void Update()
    {
    }
}
