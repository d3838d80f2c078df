/*
 * Fills in the event card for GameController.currentLevel each time the object is enabled. It
 * shows the season image for the level's theme. In the level-selection scene it also writes the
 * level number within its season and the cash reward. It then reveals the one event child that
 * matches the level. OnDisable hides the event children again, so the next enable starts with only
 * one shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventController : MonoBehaviour
{
    public Text eventNumber;
    public Text EventType;
    public Text EventRewardMoney;
    public GameObject AllEventsObject;
    public GameObject seasonImage;


    //total events in all seasons
    int[] levelEventTypes = { 1, 2, 3, 4, 5, 6, 7, 1, 2, 3, 4, 5, 6, 7, 1, 2, 3, 4, 5, 6, 1, 2, 3, 4, 7, 1, 5, 3, 4, 6, 3, 4, 5, 6, 7, 1, 2, 3, 4, 5 };

    void OnEnable()
    {
        hideAllEvents();
        //hide all images
        for (int i = 0; i < seasonImage.transform.childCount; i++)
        {
            seasonImage.transform.GetChild(i).gameObject.SetActive(false);
        }
        // chooseTheme is indexed by the 1-based level and holds 1-based themes, which is why both
        // values have one subtracted.
        seasonImage.transform.GetChild(MenuPageHandler.chooseTheme[GameController.currentLevel - 1] - 1).gameObject.SetActive(true);
        // The level number and reward are written only in this scene. The reward is read by
        // overall level index and shown with a fixed .00 suffix.
        if (SceneManager.GetActiveScene().name == AllSceneNames.LevelSelectionPage)
        {

            if (GameController.currentSeason == 1 )
            {
                if (!MenuPageHandler.multiLanguageDone)
                    eventNumber.text = "LEVEL " + (GameController.currentLevel);
                else
                    eventNumber.text = LanguageHandler.GetCurrentLanguageText("LEVEL")+" " + (GameController.currentLevel);


            }
            else if (GameController.currentSeason == 2)
            {
                // Each season covers ten levels, so the offset turns the overall level into its
                // place within the season: level 23 in season 3 shows LEVEL 3.
                if (!MenuPageHandler.multiLanguageDone)
                    eventNumber.text = "LEVEL " + (GameController.currentLevel - 10);
                else
                    eventNumber.text = LanguageHandler.GetCurrentLanguageText("LEVEL") + " " + (GameController.currentLevel - 10);
            }
            else if (GameController.currentSeason == 3)
            {
                if (!MenuPageHandler.multiLanguageDone)
                    eventNumber.text = "LEVEL " + (GameController.currentLevel - 20);
                else
                    eventNumber.text = LanguageHandler.GetCurrentLanguageText("LEVEL") + " " + (GameController.currentLevel - 20);
            }
            else if (GameController.currentSeason == 4)
            {
                if (!MenuPageHandler.multiLanguageDone)
                    eventNumber.text = "LEVEL " + (GameController.currentLevel - 30);
                else
                    eventNumber.text = LanguageHandler.GetCurrentLanguageText("LEVEL") + " " + (GameController.currentLevel - 30);
            }
            //here passed money rewards
            EventRewardMoney.text = "" + RaceRewardScript.LevelWinCash_AllSeasons[GameController.currentLevel - 1] + ".00";

        }
        // levelEventTypes holds one 1-based event type, from 1 to 7, for each of 40 levels, so
        // AllEventsObject needs at least seven children. This line runs in every scene. For level
        // 12 the entry is 5, so child 4 is shown.
        AllEventsObject.gameObject.transform.GetChild(levelEventTypes[GameController.currentLevel - 1] - 1).gameObject.SetActive(true);
    }
    void OnDisable()
    {
        hideAllEvents();
    }
    void hideAllEvents()
    {
        for (int i = 0; i < AllEventsObject.gameObject.transform.childCount; i++)
        {
            AllEventsObject.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


}
