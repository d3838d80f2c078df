/*
 * On awake, shows the car-selection page: an existing carSelectionHandler.mee is switched off and
 * on to rerun its enable logic, otherwise a prefab is loaded from Resources; any play-area UI is
 * hidden.
 */
using UnityEngine;

public class AddAllCarSel : MonoBehaviour {
	void Awake()
	{
		if (carSelectionHandler.mee) {
			print ("Show Car Sel page..............");
			carSelectionHandler.mee.transform.gameObject.SetActive(false);
			carSelectionHandler.mee.transform.gameObject.SetActive(true);
			
		} else {
			print ("Add Car Sel page..............");
			if (RCC_PlayerPrefsX.GetBool (GamePrefs.ShowHelpLevel)) {
				GameObject c = Instantiate (Resources.Load("carSelectionHandler_Tutorial"))as GameObject;
			} else {
				GameObject c = Instantiate (Resources.Load("carSelectionHandler"))as GameObject;
				// Only the normal prefab survives scene loads; the tutorial one is unloaded with
				// its scene.
				DontDestroyOnLoad (c.gameObject);
			}
		}
		
		
		if (PlayAreaTotalUI.mee)
		{
			PlayAreaTotalUI.mee.transform.gameObject.SetActive(false);
			
		}
}
}
