/*
 * Activates one child picture chosen by the stored multiplayer level status: the child at that
 * index, or child 5 for any value above 5.
 */
using UnityEngine;

public class ShowOpponentPic : MonoBehaviour {

	void OnEnable () {

        print("---------------   "+ RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus));

        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus) > 5)
        {
            this.transform.GetChild(5).gameObject.SetActive(true);
        }
        else
        {
            this.transform.GetChild(RCC_PlayerPrefsX.GetInt(GamePrefs.MultiplayerLevelStatus)).gameObject.SetActive(true);
        }
    }


}
