/*
 * Keeps the finish and hide-cars triggers inactive until the player enters this trigger. It then
 * enables both and disables itself, so it fires once.
 */
using UnityEngine;



public class ActivateFinishedTrigger : MonoBehaviour {
    
   public GameObject FinishedTrigger;
   public GameObject hideCarsTrigger;
   
    void Awake()
    {
        FinishedTrigger.gameObject.SetActive(false);
        hideCarsTrigger.gameObject.SetActive(false);
    }
	void OnTriggerEnter (Collider coll )
	{
		if (coll.gameObject.tag == "Player") {

			FinishedTrigger.gameObject.SetActive (true);
            hideCarsTrigger.gameObject.SetActive(true);
			gameObject.SetActive (false);
		}
	}
}
