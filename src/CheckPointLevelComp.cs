/*
 * Shows the end-of-level result for a checkpoint level and handles its next button. On enable,
 * exactly one of the complete, time-up or fail panels is activated from GameController's static
 * flags, with completion taking priority over time-up. On next, a completed level opens the
 * rewards page. Otherwise a special event returns to the menu scene and any other failure opens
 * the upgrade popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckPointLevelComp : MonoBehaviour {

	public GameObject levelComp;
	public GameObject levelFail;

	public GameObject timeUp;

	void OnEnable()
	{
        if (GameController.LevelCompletBool)
        {
            levelComp.gameObject.SetActive(true);
            levelFail.gameObject.SetActive(false);

            timeUp.gameObject.SetActive(false);
        }
        else
        {
            if (GameController.TimeUp_CheckPointLevel)
            {
                levelComp.gameObject.SetActive(false);
                levelFail.gameObject.SetActive(false);
                timeUp.gameObject.SetActive(true);
            }
            else
            {
                levelComp.gameObject.SetActive(false);
                levelFail.gameObject.SetActive(true);
                timeUp.gameObject.SetActive(false);
            }
        }

	}

	public static bool SpeedLimitLevelStatus = false;

	public void nextBtnClicked()
	{
			if (GameController.LevelCompletBool)
			{
				base.gameObject.SetActive (false);
                GameController.mee.RaceRewardsPage.gameObject.SetActive(true);

			}
			else
			{
				if (MenuPageHandler.SpecialEventPlaying)
				{
					MenuPageHandler.SpecialEventPlaying=false;
					if (MenuPageHandler.LoadFrom_AssetBundles)
					{
						AssetBundleSceneManager.SetSceneName (AllSceneNames.MenuPage);
						SceneManager.LoadScene ("AssetBundleSceneLoading");
					}
					else
						
					{
						SceneManager.LoadScene (AllSceneNames.LoadingPage);
						// Setting NextScene after LoadScene still works because a non-additive
						// LoadScene takes effect only on the next frame.
						SceneLoader.NextScene = AllSceneNames.MenuPage;
					}

				}
				else
				{
					GameController.mee.UpgradePopup.gameObject.SetActive(true);
				}
			
			// Shown on every failed path, including the return to the menu.
			PluginManager.Instance.ShowLevelFailedInterstitialAd ();

				
				
				
			}
		

	}
}
