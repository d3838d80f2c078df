/*
 * Returns to the menu after a failed special event, either through the asset bundle loading scene
 * or through the regular loading page with the menu set as its next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpecialEventLevelFail : MonoBehaviour {

    public void NextBtnClicked()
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
}
