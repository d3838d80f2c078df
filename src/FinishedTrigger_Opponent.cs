/*
 * Writes each opponent's finish time into the shared results list and its place row. It stops that
 * opponent's timer so the time is recorded only once.
 */
using UnityEngine;

public class FinishedTrigger_Opponent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Opponent")
        {
            // The tagged collider is on a child object; getParent.myParent leads to the car object
            // that holds CarDetails.
            if (coll.transform.GetComponent<getParent>().myParent.transform.GetComponent<CarDetails>().CanRunTimer)
            {

                coll.transform.GetComponent<getParent>().myParent.transform.GetComponent<CarDetails>().CanRunTimer = false;

                GameController.mee.allCarsTime.Add(coll.transform.GetComponent<getParent>().myParent.GetComponent<CarDetails>().MyTimeIs);

                GameController.mee.PlayerTime[GameController.mee.allCarsTime.Count - 1].text = "" + coll.transform.GetComponent<getParent>().myParent.GetComponent<CarDetails>().MyTimeIs;
            }

        }
    }
}
