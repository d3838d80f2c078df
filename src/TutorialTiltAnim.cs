/*
 * Rocks the object between its starting z rotation and -40 degrees, one second per swing, without
 * end.
 */
using UnityEngine;

public class TutorialTiltAnim : MonoBehaviour {

    void OnEnable()
    {
        iTween.RotateTo(this.gameObject, iTween.Hash("z", -40f, "time", 1.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
}
