/*
 * Plays a card-unlock reveal. On enable, the locked object scales up from zero over one second and
 * spins; one second later it is swapped for the unlocked view showing the card icon for the
 * current super car level. Claim then reveals Next, and Next clears the special-event flag and
 * loads the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SpecialCarCardUnlockPopup : MonoBehaviour
{
    public GameObject LockedObj;
    public GameObject UnlockedObj;
    public GameObject ClaimBtn;
    public GameObject NextBtn;
    public GameObject cardIcon;

    void OnEnable()
    {
        NextBtn.gameObject.SetActive(false);
        LockedObj.gameObject.SetActive(true);
        UnlockedObj.gameObject.SetActive(false);
        ClaimBtn.gameObject.SetActive(false);
        iTween.ScaleFrom(LockedObj, iTween.Hash("scale", Vector3.zero, "time", 1.0f, "easeType", iTween.EaseType.linear));
        // The one-second delay matches the scale-in time, so the swap happens as the locked object
        // finishes growing.
        Invoke("ShowCard", 1);
    }

    void ShowCard()
    {
        int[] array = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SuperCarCardsData);
        // SuperCarLevel is 1-based, so level 1 reads element 0.
        int cardNum = array[RCC_PlayerPrefsX.GetInt(GamePrefs.SuperCarLevel) - 1];

        LockedObj.gameObject.SetActive(false);
        UnlockedObj.gameObject.SetActive(true);

        // All icons are hidden first, so only one stays visible when the popup is shown again.
        for (int i = 0; i < cardIcon.transform.childCount; i++)
        {
            cardIcon.transform.GetChild(i).gameObject.SetActive(false);
        }

        print("--------------" + cardNum);

        // Card numbers are also 1-based: card 3 activates child 2.
        cardIcon.transform.GetChild(cardNum - 1).gameObject.SetActive(true);

        ClaimBtn.gameObject.SetActive(true);
        // A stored value of 8 or more advances SuperCarLevel, so the next reveal reads the next
        // array element. For example, level 2 with array[1] = 8 becomes level 3.
        if (array[RCC_PlayerPrefsX.GetInt(GamePrefs.SuperCarLevel) - 1] >= 8)
        {
            RCC_PlayerPrefsX.SetInt(GamePrefs.SuperCarLevel, RCC_PlayerPrefsX.GetInt(GamePrefs.SuperCarLevel) + 1);
        }
    }

    void Update()
    {
        if (LockedObj.activeInHierarchy)
        {
            // The rotation is 15 degrees per frame, so the spin speed follows the frame rate.
            LockedObj.transform.Rotate(0, 15, 0);
        }
    }

    public void ClaimBtnClick()
    {
        ClaimBtn.gameObject.SetActive(false);
        NextBtn.gameObject.SetActive(true);
    }

    public void NextBtnClick()
    {
        MenuPageHandler.SpecialEventPlaying = false;

        if (MenuPageHandler.LoadFrom_AssetBundles)
        {
            AssetBundleSceneManager.SetSceneName(AllSceneNames.MenuPage);
            SceneManager.LoadScene("AssetBundleSceneLoading");
        }
        else
        {
            SceneManager.LoadScene(AllSceneNames.LoadingPage);
            // LoadScene finishes on the next frame, so NextScene is set before the loading scene's
            // objects start.
            SceneLoader.NextScene = AllSceneNames.MenuPage;
        }
    }
}
