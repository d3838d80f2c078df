using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The timer level's result page: the time given and the time left.
/// </summary>
public class LevelComplete_Timer : MonoBehaviour {

	public static LevelComplete_Timer mee;
	public Text TargetTime, YourTime;

	void Awake () {
		mee = this;
	}

	public void NextBtnClicked () {
		gameObject.SetActive (false);
		GameController.mee.RaceRewardsPage.SetActive (true);
	}
}
