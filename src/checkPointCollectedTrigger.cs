/*
 * Counts a checkpoint when the player drives through it. It raises a saved checkpoint counter,
 * disables itself, raises the current level's collected count and shows the new count. It then
 * pulses the checkpoint icon and plays a sound if one is assigned.
 */
using UnityEngine;

public class checkPointCollectedTrigger : MonoBehaviour
{

    [SerializeField]
    private AudioSource audioSource;
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            //here update long session progress bar
            RCC_PlayerPrefsX.SetInt(GamePrefs.CheckPointLevel_Percent, RCC_PlayerPrefsX.GetInt(GamePrefs.CheckPointLevel_Percent) + 1);
            
            // Deactivating the checkpoint stops further hits, so each checkpoint counts once; the
            // saved counter above is kept separately from the level's own count below.
            gameObject.SetActive(false);

            // AllLevels is indexed by the 1-based currentLevel, so level 1 uses element 0.
            GameController.mee.AllLevels[GameController.currentLevel - 1].gameObject.GetComponent<LevelController>().totalCollectedCheckPoints++;
            GameController.mee.CollectedCheckpointsTxt.text = "" + GameController.mee.AllLevels[GameController.currentLevel - 1].gameObject.GetComponent<LevelController>().totalCollectedCheckPoints;
            print(GameController.mee.AllLevels[GameController.currentLevel - 1].gameObject.GetComponent<LevelController>().totalCheckPoints + "-----------------" + GameController.mee.AllLevels[GameController.currentLevel - 1].gameObject.GetComponent<LevelController>().totalCollectedCheckPoints);
            iTween.PunchScale(GameController.mee.checkpointsIcon.transform.gameObject, iTween.Hash("x", .04f, "y", .04f, "easetype", iTween.EaseType.linear, "time", 1.5f));
            if (audioSource)
            {
                audioSource.Play();
            }
        }
    }
}
