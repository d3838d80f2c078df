/*
 * Records the player's finish time when the player car enters this trigger and puts it in the
 * results row for the player's finishing place. It then asks GameController to check the level
 * outcome and switches the camera 1.8 seconds later.
 */
using UnityEngine;

public class FinishedTrigger : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (GameController.LevelFailedBool)
            {
                return;
            }
            if (GameController.mee.playerCarRef.transform.GetComponent<CarDetails>().CanRunTimer)
            {
                gameObject.SetActive(false);
                GameController.mee.playerCarRef.transform.GetComponent<CarDetails>().CanRunTimer = false;
                GameController.mee.allCarsTime.Add(GameController.mee.playerCarRef.transform.GetComponent<CarDetails>().MyTimeIs);

                print(GameController.mee.playerCarRef.transform.GetComponent<CarDetails>().MyTimeIs + "======" + GameController.mee.allCarsTime.Count + "=====" + coll.gameObject.name);
                // allCarsTime grows by one per finisher, so Count - 1 is the finishing place: if
                // two opponents finished first, the player's time goes into PlayerTime[2].
                GameController.mee.PlayerTime[GameController.mee.allCarsTime.Count - 1].text = "" + GameController.mee.playerCarRef.transform.GetComponent<CarDetails>().MyTimeIs;
                GameController.mee.CheckLevelStatus();
                // Invoke finds the method by name, so renaming changeCamNow also means changing
                // this string.
                Invoke("changeCamNow", 1.8f);
            }

        }



    }
    void changeCamNow()
    {
        int randomCamNum = Random.Range(0, 2);
      
        randomCamNum = 1;
        if (randomCamNum == 0)
        {

            RCC_Camera.mee.changeToFixexCameraMode();
        }
        else
        {
            RCC_Camera.mee.changeToCinematicCameraMode();
        }

    }
}
