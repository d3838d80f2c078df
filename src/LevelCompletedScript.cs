/*
 * Builds the end-of-race results page from GameController's static race state and sends the player
 * onward when Next is pressed. OnEnable highlights the player's position tile and writes the rank
 * with its ordinal suffix. It also stores a capped rank in playerFinalRank_Common, shows one
 * results strip per racer and picks the standard or special-car panel. NextBtnClicked reads that
 * capped rank and the level type to choose the rewards page, the upgrade popup or a scene change,
 * and shows an interstitial ad on each losing path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompletedScript : MonoBehaviour {
    public static LevelCompletedScript Instance;

    public Image[] posImage;
    public Sprite YellowImage;

    public Text PositionTxt;
    public Text ndTxt;
    
    public static bool LevelStatus;
    public GameObject[] playerResultsStrip;
    public GameObject allResults_Racing;
    public GameObject allResults_SpecialCar;

    void OnEnable ()
    {
        Instance = this;
        // PlayerCarRank is 1-based, so rank 1 highlights posImage[0]; it must lie between 1 and
        // posImage.Length or the index throws.
        posImage [GameController.PlayerCarRank - 1].transform.GetComponent < Image > ().sprite = YellowImage;
        
        // Every child of the highlighted tile must carry a Text component, which is turned white
        // so it reads on the yellow sprite.
        foreach ( Transform T in posImage [GameController.PlayerCarRank - 1].transform ) {
            T.GetComponent < Text > ().color = Color.white;
        }

        PositionTxt.text = "" + GameController.PlayerCarRank;

        // Ranks above 3 all collapse to 4 with "TH", so 7th place is stored as 4. NextBtnClicked
        // only compares this value with 1 and 3, so it never needs the exact lower rank.
        if ( GameController.PlayerCarRank == 1 ) {
            GameController.playerFinalRank_Common = 1;
            ndTxt.text = "ST";
        } else if ( GameController.PlayerCarRank == 2 ) {
            GameController.playerFinalRank_Common = 2;
            ndTxt.text = "ND";
        } else if ( GameController.PlayerCarRank == 3 ) {
            GameController.playerFinalRank_Common = 3;
            ndTxt.text = "RD";
        } else {
            GameController.playerFinalRank_Common = 4;
            ndTxt.text = "TH";
        }

        if ( GameController.IsMultiplayerLevel ) {
            // The bound is inclusive, so a MultiPlayersCount of 3 activates strips 0 to 3, four in
            // all.
            for ( int i = 0; i <= GameController.MultiPlayersCount; i ++ ) {
                playerResultsStrip [i].gameObject.SetActive ( true );
            }
        } else {
            for ( int i = 0; i < GameController.mee.totalCarsInRace; i ++ ) {
                playerResultsStrip[i].gameObject.SetActive(true);
            }
        }

        if ( GameController.IsMultiplayerLevel ) {
            allResults_Racing.gameObject.SetActive ( false );
            allResults_SpecialCar.gameObject.SetActive ( true );
        } else {
            // currentLevel is 1-based, hence the - 1 into AllLevels; a special-car level shares
            // the multiplayer panel.
            if ( GameController.mee.AllLevels [GameController.currentLevel - 1].transform.GetComponent < LevelController > ().RaceWithSpecialCarLevel ) {
                allResults_Racing.gameObject.SetActive ( false );
                allResults_SpecialCar.gameObject.SetActive( true );
            } else {
                allResults_Racing.gameObject.SetActive ( true );
                allResults_SpecialCar.gameObject.SetActive ( false );
            }
        }

        // The kept play UI opens this page once a race, so the special-car panel is refreshed
        // each time it is shown.
        if ( allResults_SpecialCar.activeSelf ) {
            allResults_SpecialCar.GetComponent < SpecialCarResults > ().UpdateSpecialCar_Results();
        }
    }

    /// <summary>
    /// Multiplayer and special-car races reward only first place, while standard races reward the
    /// top three.
    /// </summary>
    public void NextBtnClicked () {
        if ( GameController.IsMultiplayerLevel ) {
            if(GameController.playerFinalRank_Common <= 1 ) {
                this.gameObject.SetActive ( false );
                GameController.mee.RaceRewardsPage.gameObject.SetActive ( true );
            } else {
                PluginManager.Instance.ShowLevelFailedInterstitialAd ();
                GameController.mee.UpgradePopup.gameObject.SetActive ( true );
            }
        } else {
            if ( GameController.mee.AllLevels [GameController.currentLevel - 1].transform.GetComponent < LevelController > ().RaceWithSpecialCarLevel ) {
                if(GameController.playerFinalRank_Common <= 1 ) {
                    this.gameObject.SetActive ( false );
                    GameController.mee.RaceRewardsPage.gameObject.SetActive ( true );
                } else {
                    if ( MenuPageHandler.SpecialEventPlaying ) {
                        // Clearing the flag before leaving means a later race no longer sees
                        // SpecialEventPlaying set.
                        MenuPageHandler.SpecialEventPlaying = false;
                        // With asset bundles the target scene goes to AssetBundleSceneManager
                        // before the loader scene opens; otherwise SceneLoader.NextScene names it.
                        // SceneManager.LoadScene completes on a later frame, so NextScene is set
                        // in time even though it is assigned after the call.
                        if ( MenuPageHandler.LoadFrom_AssetBundles ) {
                            AssetBundleSceneManager.SetSceneName ( AllSceneNames.MenuPage );
                            SceneManager.LoadScene ( "AssetBundleSceneLoading" );
                        } else {
                            SceneManager.LoadScene ( AllSceneNames.LoadingPage );
                            SceneLoader.NextScene = AllSceneNames.MenuPage;
                        }
                    } else {
                        if ( MenuPageHandler.LoadFrom_AssetBundles ) {
                            AssetBundleSceneManager.SetSceneName ( AllSceneNames.LevelSelectionPage );
                            SceneManager.LoadScene ( "AssetBundleSceneLoading" );
                        } else {
                            SceneManager.LoadScene ( AllSceneNames.LoadingPage );
                            SceneLoader.NextScene = AllSceneNames.LevelSelectionPage;
                        }
                    }

                    PluginManager.Instance.ShowLevelFailedInterstitialAd();
                }
            } else {
                if ( GameController.playerFinalRank_Common <= 3 ) {
                    this.gameObject.SetActive(false);
                    GameController.mee.RaceRewardsPage.gameObject.SetActive(true);
                } else {
                    if ( MenuPageHandler.SpecialEventPlaying ) {
                        MenuPageHandler.SpecialEventPlaying = false;
                        if ( MenuPageHandler.LoadFrom_AssetBundles ) {
                            AssetBundleSceneManager.SetSceneName ( AllSceneNames.MenuPage );
                            SceneManager.LoadScene ( "AssetBundleSceneLoading" );
                        } else {
                            SceneManager.LoadScene ( AllSceneNames.LoadingPage );
                            SceneLoader.NextScene = AllSceneNames.MenuPage;
                        }
                    } else {
                        // Outside a special event a standard-race loss stays in the scene and
                        // opens the upgrade popup over this page.
                        GameController.mee.UpgradePopup.gameObject.SetActive ( true );
                    }

                    PluginManager.Instance.ShowLevelFailedInterstitialAd ();
                }
            }
        }
    }
}
