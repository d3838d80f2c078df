/*
 * On awake, registers itself as AddGameController.mee and prepares the shared game UI for the
 * current scene. An existing PlayAreaTotalUI is shown, and its game controller restarted, only in
 * the four gameplay scenes; elsewhere it is hidden.
 */
using UnityEngine;

public class AddGameController : MonoBehaviour {




	public static AddGameController mee;
	void Awake()
	{
		mee = this;

		print("**********************************************************");
		

		
		if (PlayAreaTotalUI.mee)
		{
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == AllSceneNames.GamePage_Day_1 ||
				UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == AllSceneNames.GamePage_Day_2 ||
				UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == AllSceneNames.GamePage_Day_ICE ||
				UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == AllSceneNames.GamePage_Night_1)
			{
				PlayAreaTotalUI.mee.transform.gameObject.SetActive(true);
				PlayAreaTotalUI.mee.transform.GetComponent<PlayAreaTotalUI>().gameController.OnEnableItNow();

			}
			else
			{
				PlayAreaTotalUI.mee.transform.gameObject.SetActive(false);
			}


		

		} else 
		{
			GameObject c = Instantiate (Resources.Load("GameControllerAndUI/GameController_UI_2"))as GameObject;
			// With no shared UI yet, the prefab is created but left inactive, so this scene shows
			// no game UI until something activates it.
			c.transform.gameObject.SetActive(false);
		}
	
	}

}
