/*
 * On enable, copies the main camera's current world position and rotation onto this object once.
 */
using UnityEngine;

public class setFinalCamPos : MonoBehaviour {

	void OnEnable()
    {
        this.transform.position = GameController.mee.MainCameraReference.transform.position;
        this.transform.eulerAngles = GameController.mee.MainCameraReference.transform.eulerAngles;
    }

}
