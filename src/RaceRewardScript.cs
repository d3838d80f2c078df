/*
 * When the reward panel is enabled, works out the race reward, credits it through
 * GameController.AddCash, shows one to three stars and animates the three reward counters with
 * iTween. Multiplayer reads per-stage win and bonus tables. Single-player combines this file's
 * per-level table with a bonus set by the player's rank. NextBtnClick closes the panel and opens
 * the player level page.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceRewardScript : MonoBehaviour
{

	public Text positionRewardsTxt;
	public Text RaceBonusTxt;
	public Text TotalCredits;

	public GameObject star_1,star_2,star_3;

	int gainedCash;
	int gainedBonus;
	int totalGained;
	int levelWinCash;
	int tempBonus;
	/// <summary>
	/// Indexed by currentLevel - 1, so level 1 pays 500 and level 3 pays 1000. It holds 40 entries,
	/// so currentLevel must lie between 1 and 40.
	/// </summary>
	public static int[] LevelWinCash_AllSeasons = {500, 750, 1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 2000, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750, 3000, 2750};


	/// <summary>
	/// Runs on each activation, so every time the panel is shown the reward is credited again.
	/// </summary>
	void OnEnable ()
	{
		if (GameController.IsMultiplayerLevel) {

			print ("---GameController.currentStage_MP-----" + GameController.currentStage_MP);
			// Stage tables are one-based by stage, so stage 1 reads index 0.
			gainedCash = GameController.WinAmount_AllStages [GameController.currentStage_MP - 1];
			gainedBonus = GameController.BonusAmount_AllStages [GameController.currentStage_MP - 1];
			totalGained = gainedCash + gainedBonus;
			GameController.AddCash (totalGained);

		} else {

			levelWinCash = RaceRewardScript.LevelWinCash_AllSeasons [GameController.currentLevel - 1];
			// On timer levels, rank comes from the time left on the current level's
			// LevelController. 30 gives rank 1, 15 gives rank 2 and 9.5 gives rank 3.
			if (LevelController.mee.TimerLevel) {


				float remainingTime = GameController.mee.AllLevels [GameController.currentLevel - 1].gameObject.GetComponent<LevelController> ().totalTime;
				print ("remainingTime : " + remainingTime);
				if (remainingTime >= 25) {
					GameController.playerFinalRank_Common = 1;
				}
				else if (remainingTime >= 10 && remainingTime < 25) {
					GameController.playerFinalRank_Common = 2;
				}
				else {
					GameController.playerFinalRank_Common = 3;
				}
			}
			else if (LevelController.mee.EliminationLevel)
			{
				GameController.playerFinalRank_Common = 1;
			}
			else if (LevelController.mee.TimeCollectionLevel) {
				GameController.playerFinalRank_Common = 1;
			}
			else if (LevelController.mee.mantainLimitSpeedLevel) {
				GameController.playerFinalRank_Common = 1;
			}
			else if (LevelController.mee.RaceWithSpecialCarLevel) {
				GameController.playerFinalRank_Common = 1;
			}

			// Every rank gets the same base cash, plus a bonus of 250, 150 or 100. Level 3 at rank
			// 2 gives 1000 + 150 = 1150 and two stars. With any other rank, nothing is credited,
			// and the counters animate the values these fields last held.
			if (GameController.playerFinalRank_Common == 1) {
				gainedCash = levelWinCash;
				gainedBonus = 250;
				totalGained = gainedCash + gainedBonus;
				GameController.AddCash (totalGained);

				star_1.gameObject.SetActive (true);
				star_2.gameObject.SetActive (true);
				star_3.gameObject.SetActive (true);

			} else if (GameController.playerFinalRank_Common == 2) {
				gainedCash = levelWinCash;
				gainedBonus = 150;
				totalGained = gainedCash + gainedBonus;
				GameController.AddCash (totalGained);

				star_1.gameObject.SetActive (true);
				star_2.gameObject.SetActive (true);
				star_3.gameObject.SetActive (false);

			} else if (GameController.playerFinalRank_Common == 3) {
				gainedCash = levelWinCash;
				gainedBonus = 100;
				totalGained = gainedCash + gainedBonus;
				GameController.AddCash (totalGained);

				star_1.gameObject.SetActive (true);
				star_2.gameObject.SetActive (false);
				star_3.gameObject.SetActive (false);
			}
				
		}

		// Three one-second count-ups from zero, started 0, 0.1 and 0.2 seconds apart. iTween calls
		// each onupdate method by its string name, so renaming those methods would break the
		// tweens.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", gainedCash,
			"time",1.0f, "delay",0f, "onupdatetarget",gameObject,
			"onupdate", "posCashUpdate", "easetype", iTween.EaseType.easeOutQuad));

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", gainedBonus,
			"time",1.0f, "delay",0.1f, "onupdatetarget",gameObject,
			"onupdate", "bonusCashUpdate", "easetype", iTween.EaseType.easeOutQuad));

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", totalGained,
			"time",1.0f, "delay",0.2f, "onupdatetarget",gameObject,
			"onupdate", "totalCashUpdate", "easetype", iTween.EaseType.easeOutQuad));
	}

	/// <summary>
	/// iTween calls this on each update step to write the current count into the position reward
	/// text.
	/// </summary>
	void posCashUpdate(int newValue){
		positionRewardsTxt.text = "" + newValue;
	}
	void bonusCashUpdate(int newValue){
		RaceBonusTxt.text = "" + newValue;
	}

	void totalCashUpdate(int newValue){
		TotalCredits.text = "" + newValue;
	}


	/// <summary>
	/// Swaps this panel for the player level page.
	/// </summary>
	public void NextBtnClick ()
	{
		gameObject.SetActive (false);
		GameController.mee.PlayerLevelPage.gameObject.SetActive (true);
	}
}
