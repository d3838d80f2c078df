/*
 * One-shot pickup that runs only while the level is neither failed nor completed.
 */
using UnityEngine;

public class addExtraTimeTrigger : MonoBehaviour {

	public	LevelController levelControl;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider coll) {

		if (coll.gameObject.tag == "Player" && !GameController.LevelFailedBool && !GameController.LevelCompletBool) {
		
			// Disabling itself first stops a second entry from granting time again. It then adds
			// 12 through the level controller, shows the time-added UI and plays a sound if a
			// SoundController exists.
			gameObject.SetActive (false);
			levelControl.addExtraTime (12);
			GameController.mee.TimeAdded.gameObject.SetActive (true);

			if (SoundController.Instance) {
				SoundController.Instance.PlayTimerCollectionSound ();
			}
		}
	}
}
