/*
 * Shows the stars earned on one level. On Awake it loads the saved star array for SeasonNum (1 to
 * 4) and reads entry LevelNum - 1. It then hides every star object and activates that many from
 * the start of stars. Example: a saved value of 2 shows stars[0] and stars[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStarsGained : MonoBehaviour
{
    public int SeasonNum, LevelNum;
    public GameObject[] stars;
    int[] totalStarsArray;
    void Awake()
    {
        if (SeasonNum == 1)
        {
            totalStarsArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_1);
        }
        if (SeasonNum == 2)
        {
            totalStarsArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_2);
        }
        if (SeasonNum == 3)
        {
            totalStarsArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_3);
        }
        if (SeasonNum == 4)
        {
            totalStarsArray = RCC_PlayerPrefsX.GetIntArray(GamePrefs.SeasonLevelStars_4);
        }

        int starsToActivate = totalStarsArray[LevelNum - 1];

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < starsToActivate; i++)
        {
            stars[i].gameObject.SetActive(true);
        }
    }
}
